/*
 * Computes stock balances per item and storage place at a reference date. Movements up to that
 * date are netted per item and place in the database, and non-zero balances are kept in memory.
 * Item and place names are then fetched by id and merged in. Items outside the requested types
 * drop out at the merge.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class RelatorioDeEstoquePorItemELocalReader
    {
        /// <summary>The stock of each item in each storage place on the filter's date (entries less exits up to it), for the
        /// filter's places and stock types (all when none is given); items without stock left out, ordered by item and place.</summary>
        public RelatorioDeEstoquePorItemELocalDTO Consulta(FiltroDoRelatorioDeEstoquePorItemELocalDTO filtro)
        {
            // A null filter list is treated like an empty one, and an empty list means no
            // restriction.
            var idsLocais = filtro.IdsLocaisDeArmazenagem ?? new List<int>();
            var idsTipos = filtro.IdsTipos ?? new List<int>();
            var todosOsLocais = !idsLocais.Any();
            var todosOsTipos = !idsTipos.Any();
            // Only the date part of the reference date is kept for the cut-off comparison.
            var data = filtro.DataReferencia.Date;

            // ENTRADA adds and any other nature subtracts, so entries of 10 and an exit of 4 give
            // 6. Zero-quantity balances are removed after ToList, in memory, even when their value
            // is not zero.
            var saldos = (from m in Db.GetTable<MovimentoDeEstoque>()
                          where m.DataReferencia <= data && (todosOsLocais || idsLocais.Contains(m.IdLocal))
                          group m by new { m.IdItem, m.IdLocal } into g
                          select new
                          {
                              g.Key.IdItem, g.Key.IdLocal,
                              Quantidade = g.Sum(m => m.Natureza == "ENTRADA" ? m.Quantidade : -m.Quantidade),
                              Valor = g.Sum(m => m.Natureza == "ENTRADA" ? m.Valor : -m.Valor)
                          }).ToList().Where(s => s.Quantidade != 0).ToList();

            var idsItens = saldos.Select(s => s.IdItem).Distinct().ToList();
            var idsLocaisComSaldo = saldos.Select(s => s.IdLocal).Distinct().ToList();
            // The type filter is applied only here. A balance whose item is not returned is then
            // skipped by the ContainsKey check below.
            var itens = Db.GetTable<ItemDeEstoqueEntity>().Where(i => idsItens.Contains(i.Id) && (todosOsTipos || idsTipos.Contains(i.IdTipo)))
                .Select(i => new { i.Id, i.Nome, i.IdTipo }).ToDictionary(i => i.Id);
            var locais = Db.GetTable<LocalDeArmazenagemEntity>().Where(l => idsLocaisComSaldo.Contains(l.Id))
                .Select(l => new { l.Id, l.Nome }).ToDictionary(l => l.Id);

            relatorio.Itens = saldos.Where(s => itens.ContainsKey(s.IdItem) && locais.ContainsKey(s.IdLocal))
                .Select(s => new RelatorioDeEstoquePorItemELocalDTO.Item
                {
                    IdItemDeEstoque = s.IdItem, NomeDoItemDeEstoque = itens[s.IdItem].Nome, IdTipo = itens[s.IdItem].IdTipo,
                    IdLocalDeArmazenagem = s.IdLocal, NomeDoLocalDeArmazenagem = locais[s.IdLocal].Nome,
                    Quantidade = s.Quantidade, Valor = s.Valor
                })
                .OrderBy(i => i.NomeDoItemDeEstoque).ThenBy(i => i.NomeDoLocalDeArmazenagem).ToList();
            return relatorio;
        }
    }
}
