/*
 * Builds a stock report from a sequence of movements, grouped by business unit, then stock group,
 * then storage location, with one item line per movement. Consulta first stores the filter, then
 * carregaMovimentos fills the nested dictionaries inside relatorio, then reordena turns each
 * dictionary level into a list sorted by name. reordena reads only those dictionaries, so it must
 * run after carregaMovimentos. The names for units, groups, locations and items come from lookup
 * tables built at the start of each load. Movimento holds the totals for one item and derives its
 * final quantity and value from them.
 */
using DataTransfer.DTO;
using Dominio.Extensions;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using Domain.Estoques;

namespace DataAccess.Reader
{
    public partial class EstoquePorUnidadeDeNegocioReader : BasicReader
    {
        private readonly Domain.interfaces.IRepositorio repositorio = new Repositorio();
        /// <summary>
        /// The report and its unit dictionary are created once with the reader. Consulta fills this
        /// same object and returns it.
        /// </summary>
        private readonly EstoquePorUnidadeDeNegocioDTO relatorio = new EstoquePorUnidadeDeNegocioDTO() { UnidadesDic = new Dictionary<int, EstoquePorUnidadeDeNegocioDTO.Unidade>() };
        private FiltroEstoquePorUnidadeDeNegocioDTO filtro;

        /// <summary>
        /// This is expression-bodied, so each read queries the repository again.
        /// </summary>
        public List<int> IdsEmpresasPermitidas => repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

        public List<int> IdsLocaisPermitidos => new LocalDeArmazenagemReader().ListaIdsDosLocaisPermitidos();

        public EstoquePorUnidadeDeNegocioDTO Consulta(FiltroEstoquePorUnidadeDeNegocioDTO filtro)
        {
            // The filter is kept in a field rather than passed as an argument, and it is set
            // before the movements are retrieved.
            this.filtro = filtro;

            carregaMovimentos(recuperaMovimentos());

            reordena();

            return relatorio;
        }

        private void carregaMovimentos(IEnumerable<Movimento> queryMovimentos)
        {
            // Each lookup is keyed by Id. ToDictionary throws if a source list has duplicate Ids.
            var unidades = new UnidadeDeNegocioReader().ListaUnidades().ToDictionary(u => u.Id);
            var grupos = new GrupoDeEstoqueReader().ListaGrupos().ToDictionary(g => g.Id);
            var locais = repositorio.LocaisDeArmazenagem.ListaLocais().ToDictionary(l => l.Id);
            var itens = repositorio.ItensDeEstoque.Lista().ToDictionary(i => i.Id);

            // The query is materialized once, so it is enumerated only a single time.
            var movimentos = queryMovimentos.ToList();

            foreach (var movimento in movimentos)
            {
                // recupera ou cria uma instância da Unidade
                var unidade = relatorio.UnidadesDic.ContainsKey(movimento.IdUnidadeDeNegocio) ? relatorio.UnidadesDic[movimento.IdUnidadeDeNegocio] : null;
                // A unit id that is missing from the unit list still gets a node, named "NÃO
                // ESPECIFICADA".
                if (unidade == null)
                {
                    unidade = new EstoquePorUnidadeDeNegocioDTO.Unidade()
                    {
                        Id = movimento.IdUnidadeDeNegocio,
                        Nome = unidades.ContainsKey(movimento.IdUnidadeDeNegocio) ?
                            unidades[movimento.IdUnidadeDeNegocio].Nome : "NÃO ESPECIFICADA",
                        GruposDic = new Dictionary<int, EstoquePorUnidadeDeNegocioDTO.Grupo>()
                    };
                    relatorio.UnidadesDic.Add(unidade.Id, unidade);
                }

                // recupera ou cria uma instância do Grupo
                var grupo = unidade.GruposDic.ContainsKey(movimento.IdGrupoDeEstoque) ? unidade.GruposDic[movimento.IdGrupoDeEstoque] : null;
                if (grupo == null)
                {
                    // A group id with no match leaves Nome null. Such a group sorts first in
                    // reordena.
                    var g = grupos.ContainsKey(movimento.IdGrupoDeEstoque) ? grupos[movimento.IdGrupoDeEstoque] : null;

                    grupo = new EstoquePorUnidadeDeNegocioDTO.Grupo()
                    {
                        Id = movimento.IdGrupoDeEstoque,
                        Nome = g?.Nome,
                        LocaisDic = new Dictionary<int, EstoquePorUnidadeDeNegocioDTO.Local>()
                    };
                    unidade.GruposDic.Add(grupo.Id, grupo);
                }

                // recupera ou cria uma instância do Local de Armazenagem
                var local = grupo.LocaisDic.ContainsKey(movimento.IdLocalDeArmazenagem) ? grupo.LocaisDic[movimento.IdLocalDeArmazenagem] : null;
                if (local == null)
                {
                    // Unknown location ids also get a null name.
                    local = new EstoquePorUnidadeDeNegocioDTO.Local()
                    {
                        Id = movimento.IdLocalDeArmazenagem,
                        Nome = locais.ContainsKey(movimento.IdLocalDeArmazenagem) ?
                            locais[movimento.IdLocalDeArmazenagem].Nome : null,
                        Itens = new List<EstoquePorUnidadeDeNegocioDTO.Item>()
                    };
                    grupo.LocaisDic.Add(local.Id, local);
                }

                // Items are never merged: if the same item and lot appear in two movements, the
                // location gets two lines.
                var item = new EstoquePorUnidadeDeNegocioDTO.Item()
                {
                    Id = movimento.IdItemDeEstoque,
                    IdLocal = movimento.IdLocalDeArmazenagem,
                    Nome = itens.ContainsKey(movimento.IdItemDeEstoque) ? itens[movimento.IdItemDeEstoque].Nome : null,
                    NumeroDoLote = movimento.NumeroDoLote,
                    QuantidadeInicial = movimento.QuantidadeInicial,
                    QuantidadeEntradas = movimento.QuantidadeEntradas,
                    QuantidadeSaidas = movimento.QuantidadeSaidas,
                    QuantidadeFinal = movimento.QuantidadeFinal,
                    ValorInicial = movimento.ValorInicial,
                    ValorEntradas = movimento.ValorEntradas,
                    ValorSaidas = movimento.ValorSaidas,
                    ValorFinal = movimento.ValorFinal
                };

                local.Itens.Add(item);
            }
        }

        private void reordena()
        {
            // The default string comparer places null names before all other names.
            relatorio.Unidades = relatorio.UnidadesDic.Values.OrderBy(u => u.Nome).ToList();
            foreach (var unidade in relatorio.Unidades)
            {
                unidade.Grupos = unidade.GruposDic.Values.OrderBy(g => g.Nome).ToList();
                foreach (var grupo in unidade.Grupos)
                {
                    grupo.Locais = grupo.LocaisDic.Values.OrderBy(l => l.Nome).ToList();
                    foreach (var local in grupo.Locais)
                    {
                        // Lines are ordered by item name and then by lot number, so lots of the
                        // same item end up next to each other.
                        local.Itens = local.Itens.OrderBy(i=> i.Nome).ThenBy(i=> i.NumeroDoLote).ToList();
                    }
                }
            }
        }

        /// <summary>
        /// Holds the opening, inflow and outflow totals for one unit, group, location, item and lot
        /// combination.
        /// </summary>
        private class Movimento
        {
            public int IdUnidadeDeNegocio { get; set; }
            public int IdGrupoDeEstoque { get; set; }
            public int IdLocalDeArmazenagem { get; set; }
            public int IdItemDeEstoque { get; set; }
            public string NumeroDoLote { get; set; }
            public decimal QuantidadeInicial { get; set; }
            public decimal QuantidadeEntradas { get; set; }
            public decimal QuantidadeSaidas { get; set; }
            /// <summary>
            /// This is computed on each read. For example, 10 opening plus 5 in minus 3 out gives
            /// 12. The item copies the value when it is built.
            /// </summary>
            public decimal QuantidadeFinal => QuantidadeInicial + QuantidadeEntradas - QuantidadeSaidas;
            public decimal ValorInicial { get; set; }
            public decimal ValorEntradas  { get; set; }
            public decimal ValorSaidas { get; set; }
            /// <summary>
            /// This follows the same rule as the quantity. For example, 100 plus 40 minus 25 gives
            /// 115.
            /// </summary>
            public decimal ValorFinal => ValorInicial + ValorEntradas - ValorSaidas;
        }
    }
}
