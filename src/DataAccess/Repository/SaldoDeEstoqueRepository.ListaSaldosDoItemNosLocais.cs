/*
 * Computes stock balances for one item across several locations as of a date, netting movements up
 * to that date into one row per location and lot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Domain.entity;
using Domain.interfaces;

namespace DataAccess.Repository
{
    public partial class SaldoDeEstoqueRepository : RepositoryBase, ISaldoDeEstoqueRepository
    {
        public List<SaldoDeEstoqueDTO> ListaSaldos(IEnumerable<int> idsLocais, int idItem, DateTime dataReferencia)
        {
            // An empty idsLocais matches nothing and yields an empty list; locations without
            // movements get no row.
            var query = Db.GetTable<MovimentoDeEstoque>()
                .Where(m => idsLocais.Contains(m.IdLocal) && m.IdItem == idItem && m.DataReferencia <= dataReferencia);

            var groupedQuery = query
                .GroupBy(m => new { m.IdLocal, m.IdItem, m.NumeroDoLote })
                .Select(g => new SaldoDeEstoqueDTO
                {
                    IdLocal = g.Key.IdLocal,
                    IdItem = g.Key.IdItem,
                    NumeroDoLote = g.Key.NumeroDoLote,
                    DataReferencia = g.Max(m => m.DataReferencia.Value),
                    Quantidade = g.Sum(m =>
                        m.Natureza == "ENTRADA" ? m.Quantidade : -m.Quantidade),
                    Valor = g.Sum(m => m.Natureza == "ENTRADA" ? m.Valor : -m.Valor)
                });

            return groupedQuery.ToList();
        }
    }
}
