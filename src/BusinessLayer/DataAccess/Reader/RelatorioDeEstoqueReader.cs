/*
 * Builds a stock report as of a reference date for the storage locations and stock groups chosen
 * in a filter. Consulta stores the filter in a field, then sums the stock movements per item into
 * quantity and value. When the filter asks for it, Consulta also sums the quantities still to be
 * received on purchase orders. carregaRelatorio merges both dictionaries into one detail row for
 * each item of the chosen groups. The private methods read the filter field, so Consulta must set
 * it before they run.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.Estoques;
using DataAccess.DBView;
using Domain.entity;
using DataAccess.Context;
using DataAccess.Entity;
using System;
using DataTransfer.DTO;
using Domain.interfaces;

namespace DataAccess.Reader {
    /// <summary>
    /// Classe para leitura do relatório de estoque no banco de dados.
    /// </summary>
    public class RelatorioDeEstoqueReader:BasicReader
    {
        /// <summary>
        /// Holds the aggregated totals for one stock item; for purchases still to be received, only
        /// Quantidade is filled and Valor stays zero.
        /// </summary>
        public class Item
        {
            public int IdItemDeEstoque { get; set; }
            public decimal Quantidade { get; set; }
            public decimal Valor { get; set; }
        }

        private readonly IRepositorio repositorio = new Repositorio();

        /// <summary>
        /// Shared by every private method and overwritten on each Consulta call, so one instance
        /// should not serve two queries at once.
        /// </summary>
        private FiltroDoRelatorioDeEstoqueDTO filtro;

        public RelatorioDeEstoqueDTO Consulta(FiltroDoRelatorioDeEstoqueDTO filtro) {

            this.filtro = filtro;

            var estoques = recuperaEstoques();

            // An empty dictionary lets carregaRelatorio look up items the same way whether or not
            // purchases are included.
            var comprasAReceber = filtro.IsIncluirComprasAReceber
                ? recuperaComprasAReceber()
                : new Dictionary<int, RelatorioDeEstoqueReader.Item>();

            return carregaRelatorio(estoques, comprasAReceber);
        }

        private Dictionary<int, Item> recuperaEstoques()
        {
            var movimentacao = Db.GetTable<MovimentoDeEstoque>();
            var itensDeEstoque = Db.GetTable<ItemDeEstoqueEntity>();

            return movimentacao
                .Join(itensDeEstoque, 
                    movimento => movimento.IdItem, 
                    item => item.Id, 
                    (movimento, item) => new {movimento, item})
                .Where(par => par.movimento.DataReferencia <= filtro.DataReferencia && filtro.IdsLocaisDeArmazenagem.Contains(par.movimento.IdLocal) && filtro.IdsGruposDeEstoque.Contains(par.item.IdGrupo))
                .GroupBy(par => par.movimento.IdItem, par => par.movimento)
                .Select(grupo => new Item
                {
                    IdItemDeEstoque = grupo.Key,
                    Quantidade = grupo.Sum(m => m.Natureza == "ENTRADA" ? m.Quantidade : -m.Quantidade),
                    Valor = grupo.Sum(m => m.Natureza == "ENTRADA" ? m.Valor : -m.Valor),
                }).ToDictionary(e => e.IdItemDeEstoque);
        }

        private Dictionary<int,Item> recuperaComprasAReceber()
        {
            // Purchase orders are matched by company, so the chosen locations are first mapped to
            // their distinct company ids.
            var idsEmpresas = repositorio.LocaisDeArmazenagem
                .ListaLocais()
                .Where(l => filtro.IdsLocaisDeArmazenagem.Contains(l.Id))
                .Select(l => l.IdEmpresa)
                .Distinct()
                .ToList();

            var pedidos = Db.GetTable<ItemDeOrdemDeCompraDBView>();

            return pedidos
                .Where(item =>
                    item.Situacao == 1
                    && idsEmpresas.Contains(item.IdEmpresa)
                    && item.IdItemDeEstoque != null
                    && item.QuantidadePedida - item.QuantidadeRecebida > 0
                )
                .GroupBy(item => item.IdItemDeEstoque.Value)
                .Select(grupo => new Item
                {
                    IdItemDeEstoque = grupo.Key,
                    Quantidade = grupo.Sum(i => (i.QuantidadePedida - i.QuantidadeRecebida)*i.Multiplo),
                })
                .ToDictionary(e => e.IdItemDeEstoque);
        }

        private RelatorioDeEstoqueDTO carregaRelatorio(Dictionary<int, RelatorioDeEstoqueReader.Item> estoques, Dictionary<int, RelatorioDeEstoqueReader.Item> comprasAReceber)
        {
            var resultado = new RelatorioDeEstoqueDTO();

            var itensDeEstoque = repositorio.ItensDeEstoque.ListaItensDosGrupos(filtro.IdsGruposDeEstoque);
            repositorio.Associa(itensDeEstoque);

            foreach(var item in itensDeEstoque)
            {
                // An item missing from a dictionary leaves the variable null, which the lines
                // below treat as zero.
                estoques.TryGetValue(item.Id, out Item estoque);
                comprasAReceber.TryGetValue(item.Id, out Item compradoAReceber);

                var quantidade = estoque?.Quantidade ?? 0m;
                var valor = estoque?.Valor ?? 0m;

                var detalhe = new RelatorioDeEstoqueDTO.Detalhe()
                {
                    CustoMedio = quantidade == 0 ? 0 : decimal.Round(valor / quantidade, 4),
                    IdGrupoDeEstoque = item.IdGrupo,
                    IdItemDeEstoque = item.Id,
                    IdTipo = item.IdTipo,
                    NomeDoGrupoDeEstoque = item .GrupoDeEstoque.Nome,
                    NomeDoItemDeEstoque = item .Nome,
                    Quantidade = quantidade,
                    QuantidadeAReceber = filtro.IsIncluirComprasAReceber && compradoAReceber != null 
                        ? decimal.Round(comprasAReceber[item.Id].Quantidade, 4) 
                        : 0,
                    Unidade = item .Unidade.Abreviatura,
                    Valor = valor,
                };

                // Rows with no quantity, value or pending purchase are kept only for active items
                // when the filter asks to list items without balance.
                if(detalhe.Quantidade == 0 && detalhe.Valor == 0 && detalhe.QuantidadeAReceber == 0 
                    && (!item.Ativo || !filtro.IsListarItensSemSaldo))
                {
                    continue;
                }

                resultado.Detalhes.Add(detalhe);
            }

            return resultado;
        }
    }
}
