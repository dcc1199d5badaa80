/*
 * Loads the supplier invoice items received in a date range and fills in each item's debit account
 * and cost center from the accounting entries posted for its invoice. The item query is run once
 * into the returned list, and is also the source of a join to entries whose origin is
 * "NotaFiscalDeFornecedor" and to their debit splits. Those split rows are grouped by invoice id
 * and matched back to the items in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.Proxy;
using DataAccess.Entity;
using Domain.enums;
using System.Data.Linq.SqlClient;
using DataAccess.Repository;
using Domain.enums.financeiro;

namespace DataAccess.Reader
{
    public partial class ItensDeNotasFiscaisDeFornecedoresReader : BasicReader
    {
        public List<ItemDeNotaFiscalDeFornecedorProxy> ListaItens(DateTime dataInicial, DateTime dataFinal)
        {
            // Both date bounds are inclusive, and the ordering fixes the order of the returned
            // list.
            var itens =
                from item in QueryItensProxy
                where item.DataDeEntrada >= dataInicial
                where item.DataDeEntrada <= dataFinal
                orderby item.DataDeEntrada, item.IdNota, item.IdItem
                select item;

            List<ItemDeNotaFiscalDeFornecedorProxy> retorno = itens.ToList();

            // This query is built on the deferred `itens` query, so the database runs the item
            // filter again inside the join when ToLookup enumerates it.
            var lancamentos =
                from item in itens
                join lancamento in Db.GetTable<LancamentoContabilEntity>() on new { Origem = "NotaFiscalDeFornecedor", IdOrigem = item.IdNota } equals new { lancamento.Origem, lancamento.IdOrigem }
                join partida in Db.GetTable<Domain.entity.PartidaContabil>() on new { IdLancamento = lancamento.Id, Natureza = NaturezaDoLancamento.DEBITO.ToString() } equals new { partida.IdLancamento, partida.Natureza }
                select new { IdNota = item.IdNota, IdVinculo = partida.IdVinculo, IdContaContabil = partida.IdContaContabil, IdCentroDeCusto = partida.IdCentroDeCusto };
            
            var lookupDictionary = lancamentos.ToLookup(p => p.IdNota);


            foreach(ItemDeNotaFiscalDeFornecedorProxy item in retorno)
            {
                // An item whose invoice has no debit split keeps the account and cost center
                // values that came from the proxy query.
                if (!lookupDictionary.Contains(item.IdNota))
                    continue;
                
                var p = lookupDictionary[item.IdNota].ToList();

                // Prefers the debit split linked to this item. Example: if invoice 7 has splits
                // linked to items 1 and 2, item 2 gets its own split, while item 3 falls back to
                // the first split in the group.
                var lancamentoFiltrado = p.FirstOrDefault(p1 => p1.IdVinculo == item.IdItem);
                
                item.IdContaDebito = lancamentoFiltrado == null ? p.First().IdContaContabil : lancamentoFiltrado.IdContaContabil;
                item.IdCentroDeCusto = lancamentoFiltrado == null ? p.First().IdCentroDeCusto : lancamentoFiltrado.IdCentroDeCusto;
            }

            return retorno;
       }
    }
}
