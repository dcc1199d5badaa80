/*
 * Reads stock items as DTOs. QueryItens builds one deferred projection that left-joins each item
 * to its ISS service row and fills fuel details only for fuel-type items. Every other method
 * composes filters, joins or sorting on top of that projection and runs it with ToList or
 * FirstOrDefault. No state is kept between calls beyond the Db supplied by the base reader.
 */
using Constants.VO;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader {

    public class ItemDeEstoqueReader : BasicReader {

        public IQueryable<ItemDeEstoqueDTO> QueryItens {
            get {
                var query =
                    from item in Db.GetTable<ItemDeEstoqueEntity>()

                    join servico in Db.GetTable<ServicoISSEntity>()
                    on item.IdServicoISS equals servico.Id
                    into servicos
                    from servico in servicos.DefaultIfEmpty()

                    select new ItemDeEstoqueDTO {
                        AliquotaIcms = item.AliquotaIcms,
                        Aplicacao = item.Aplicacao,
                        Ativo = item.Ativo,
                        Cest = item.Cest,
                        Codigo = item.Codigo,
                        CodigoExcecaoIpi = item.CodigoExcecaoIpi,
                        CodigoNcm = item.CodigoNcm,
                        CodigoServicoISS = servico.Codigo,
                        CodigoSped = item.CodigoSped,
                        DeduzirDescontos = item.DeduzirDescontos,
                        DescricaoServicoISS = servico.Descricao,
                        ExigeRequisicao = item.ExigeRequisicao,
                        GTIN = item.GTIN,
                        Id = item.Id,
                        IdCultura = item.IdCultura,
                        IdGrupo = item.IdGrupo,
                        IdServicoISS = item.IdServicoISS,
                        IdTipo = item.IdTipo,
                        IdUnidade = item.IdUnidade,
                        IdUnidadeDeMedidaTributavel = item.IdUnidadeDeMedidaTributavel,
                        Nome = item.Nome,
                        ReferenciaAlternativa = item.ReferenciaAlternativa,
                        Tipo = TipoDeEstoqueVO.Tipo(item.IdTipo),
                        ControlarEstoquePorLote = item.ControlarEstoquePorLote,
                        PesagemHabilitada = item.PesagemHabilitada,
                        PesagemObrigatoria = item.PesagemObrigatoria,
                        PrecoReferenciaDescontoFrete = item.PrecoReferenciaDescontoFrete,
                        OrigemMercadoria = item.OrigemMercadoria,
                        TimeStamp = item.TimeStamp,
                        InfoCombustivel = item.IdTipo != TipoDeEstoqueVO.Combustivel.Id ? null : new ItemDeEstoqueDTO.InfoCombustivelDTO {
                            AliquotaIcmsAdRem = item.AliquotaIcmsAdRem,
                            CodigoAnp = item.CodigoAnp,
                            NomeAnp = item.NomeAnp
                        }
                    };

                return query;
            }
        }

        public List<ItemDeEstoqueDTO> ListaItens() {
            var query =
                from item in this.QueryItens
                orderby item.Nome
                select item;

            return query.ToList();
        }

        /// <summary>
        /// Filters by membership in ids and applies no ordering, unlike most other lists in this
        /// reader.
        /// </summary>
        public List<ItemDeEstoqueDTO> ListaItens(IEnumerable<int> ids) {
            var query =
                from item in this.QueryItens
                where ids.Contains(item.Id)
                select item;

            return query.ToList();
        }

        /// <summary>
        /// Applies no Ativo filter, so inactive items with weighing enabled are also listed.
        /// </summary>
        public List<ItemDeEstoqueDTO> ListaItensComPesagemHabilitada() {
            var query =
                from item in this.QueryItens
                where item.PesagemHabilitada
                orderby item.Nome
                select item;

            return query.ToList();
        }

        /// <summary>
        /// Keeps items that have a formula with an activation date and no deactivation date.
        /// Because this is an inner join, an item with two such formula rows appears twice in the
        /// list.
        /// </summary>
        public List<ItemDeEstoqueDTO> ListaRacoes() {
            var query =
                from item in this.QueryItens
                join formula in Db.GetTable<FormulaDeRacao>()
                on item.Id equals formula.IdProduto
                where formula.DataDaAtivacao != null && formula.DataDaInativacao == null
                orderby item.Nome
                select item;

            return query.ToList();
        }

        /// <summary>
        /// This inner join on CentroDeCusto.IdItemDeEstoque returns only items referenced by at
        /// least one cost center. Each item appears once per referencing cost center, and no Ativo
        /// filter is applied.
        /// </summary>
        public List<ItemDeEstoqueDTO> ListaProdutosNaoAgricolas() {
            var query =
            from item in QueryItens
            join centroDeCusto in Db.GetTable<CentroDeCusto>()
            on item.Id equals centroDeCusto.IdItemDeEstoque
            orderby item.Nome
            select item;

            return query.ToList();
        }

        public List<ItemDeEstoqueDTO> ListaItensDoGrupo(int idGrupo) {
            var query =
                from item in this.QueryItens
                where item.IdGrupo == idGrupo
                orderby item.Nome
                select item;

            return query.ToList();
        }

        /// <summary>
        /// Unlike ListaItensDoGrupo, no orderby is applied, so row order is whatever the data
        /// source returns.
        /// </summary>
        public List<ItemDeEstoqueDTO> ListaItensDaCultura(int idCultura) {
            var query =
                from item in this.QueryItens
                where item.IdCultura == idCultura
                select item;

            return query.ToList();
        }

        /// <summary>
        /// Returns only active items whose type is either Produto or ProdutoAgricola. Inactive
        /// items and all other types are excluded.
        /// </summary>
        public List<ItemDeEstoqueDTO> ListaProdutos() {
            var query =
                from item in this.QueryItens
                where item.Ativo && (item.IdTipo == TipoDeEstoqueVO.Produto.Id || item.IdTipo == TipoDeEstoqueVO.ProdutoAgricola.Id)
                orderby item.Nome
                select item;

            return query.ToList();
        }

        /// <summary>
        /// Returns the default value, not an exception, when no item has idItem.
        /// </summary>
        public ItemDeEstoqueDTO ConsultaItem(int idItem) {
            var query =
                from i in QueryItens
                where i.Id == idItem
                select i;

            return query.FirstOrDefault();
        }

    }

}
