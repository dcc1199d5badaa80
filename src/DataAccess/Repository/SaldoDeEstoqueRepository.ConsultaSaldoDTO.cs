/*
 * Computes the stock balance of one item at one location up to a reference date by summing
 * movement records, with entries adding and every other nature subtracting, optionally limited to
 * one lot number. The query is built lazily and only runs at FirstOrDefault. When no movement
 * matches, a DTO carrying just the inputs is returned.
 */
using DataTransfer.DTO;
using Domain.entity;
using Domain.interfaces;
using System;
using System.Linq.Expressions;
using System.Linq;

namespace DataAccess.Repository
{
    public partial class SaldoDeEstoqueRepository : RepositoryBase, ISaldoDeEstoqueRepository
    {
        public SaldoDeEstoqueDTO ConsultaSaldoDTO(int idLocal, int idItem, string numeroDoLote, DateTime dataReferencia)
        {
            // A null or empty lot number turns off the lot filter, so movements of every lot are
            // included.
            var movimentos = Db.GetTable<MovimentoDeEstoque>()
                .Where(m => m.IdLocal == idLocal
                            && m.IdItem == idItem
                            && (numeroDoLote == null || numeroDoLote.Length == 0 || string.Equals(m.NumeroDoLote, numeroDoLote))
                            && m.DataReferencia <= dataReferencia);


            // Without a lot, the key takes the argument instead of each movement's lot, collapsing
            // all lots into one group: lot A entry 10 plus lot B exit 3 gives 7.
            var saldoGroupedByLoteQuery = movimentos.GroupBy(
                    m => new { m.IdLocal, m.IdItem, NumeroDoLote = (numeroDoLote == null || numeroDoLote.Length == 0) ? numeroDoLote : m.NumeroDoLote }
                ).Select(g => new SaldoDeEstoqueDTO
                {
                    IdLocal = g.Key.IdLocal,
                    IdItem = g.Key.IdItem,
                    NumeroDoLote = g.Key.NumeroDoLote,
                    DataReferencia = g.Max(m => m.DataReferencia.Value),
                    Quantidade = g.Sum(m => m.Natureza == "ENTRADA" ? m.Quantidade : -m.Quantidade),
                    Valor = g.Sum(m => m.Natureza == "ENTRADA" ? m.Valor : -m.Valor)
                });

            // At most one group can exist, so this is the whole balance, or null when nothing
            // matched.
            SaldoDeEstoqueDTO saldoGroupedByLote = saldoGroupedByLoteQuery.FirstOrDefault();
            if (saldoGroupedByLote == null)
            {   //Se não tiver movimento nesse local e lote, retorna saldo zero
                // Quantity and value keep the DTO's defaults here.
                saldoGroupedByLote = new SaldoDeEstoqueDTO();
                saldoGroupedByLote.IdLocal = idLocal;
                saldoGroupedByLote.IdItem = idItem;
                saldoGroupedByLote.NumeroDoLote = numeroDoLote;
                saldoGroupedByLote.DataReferencia = dataReferencia;
            }


            return saldoGroupedByLote;
        }
    }
}
