/*
 * Computes stock balances for one location and a set of items by grouping stock movements per
 * location, item and lot number, then netting their quantities and values. ListaSaldosAtuais nets
 * every movement, while ListaSaldos keeps only movements dated on or before the given date; both
 * build a query that runs when ToList is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.entity;
using Domain.Estoques;
using Domain.interfaces;


namespace DataAccess.Repository
{

    public partial class SaldoDeEstoqueRepository : RepositoryBase, ISaldoDeEstoqueRepository
    {
        public List<SaldoDeEstoqueBO> ListaSaldosAtuais(Int32 idLocal, IEnumerable<Int32> idsItens)
        {
            // An empty idsItens matches no movement, so the result is then an empty list.
            var pico = Db.GetTable<MovimentoDeEstoque>()
                        .Where(m => idsItens.Contains(m.IdItem) && m.IdLocal == idLocal);

            var dadoAgrupado =
                from m in pico
                group m by new { m.IdLocal, m.IdItem, m.NumeroDoLote } into g
                select new SaldoDeEstoqueBO()
                {
                    IdLocal = g.Key.IdLocal,
                    IdItem = g.Key.IdItem,
                    NumeroDoLote = g.Key.NumeroDoLote,
                    DataReferencia = g.Max(m => m.DataReferencia.Value),
                    Quantidade = g.Sum(m => m.Natureza == "ENTRADA" ? m.Quantidade : -m.Quantidade),
                    Valor = g.Sum(m => m.Natureza == "ENTRADA" ? m.Valor : -m.Valor)
                };

            return dadoAgrupado.ToList();
        }

        public List<SaldoDeEstoqueBO> ListaSaldos(Int32 idLocal, IEnumerable<Int32> idsItens, DateTime data)
        {
            var pico = Db.GetTable<MovimentoDeEstoque>()
                        .Where(m => idsItens.Contains(m.IdItem) &&
                            m.IdLocal == idLocal
                            && m.DataReferencia <= data);

            var dadoAgrupado =
                from m in pico
                group m by new { m.IdLocal, m.IdItem, m.NumeroDoLote } into g
                select new SaldoDeEstoqueBO()
                {
                    IdLocal = g.Key.IdLocal,
                    IdItem = g.Key.IdItem,
                    NumeroDoLote = g.Key.NumeroDoLote,
                    DataReferencia = g.Max(m => m.DataReferencia.Value),
                    Quantidade = g.Sum(m => m.Natureza == "ENTRADA" ? m.Quantidade : -m.Quantidade),
                    Valor = g.Sum(m => m.Natureza == "ENTRADA" ? m.Valor : -m.Valor)
                };
        
            return dadoAgrupado.ToList();
        }
    }
}
