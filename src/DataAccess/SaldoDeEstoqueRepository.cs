/*
 * Computes the current stock balance of one item in one location and lot by summing its stock
 * movement rows, or returns a balance with only the keys and today's date set when no movement
 * matches.
 */
using DataTransfer;
using DataTransfer.DTO;
using DataTransfer.Util;
using Domain.entity;
using Domain.interfaces;
using System;
using System.Linq;
using System.Data.Linq.SqlClient;

namespace DataAccess.Repository
{
    public partial class SaldoDeEstoqueRepository : RepositoryBase, ISaldoDeEstoqueRepository
    {
        public SaldoDeEstoqueDTO ConsultaSaldoAtualDTO(int idLocal, int idItem, string numeroDoLote)
        {

            // Filtering and grouping on the same three keys leaves at most one group.
            var saldoAtual = from m in Db.GetTable<MovimentoDeEstoque>()
                             where m.IdLocal == idLocal && m.IdItem == idItem && string.Equals(m.NumeroDoLote, numeroDoLote)
                             group m by new
                             {
                                 m.IdLocal,
                                 m.IdItem,
                                 m.NumeroDoLote
                             } into g
                             select new SaldoDeEstoqueDTO()
                             {
                                 IdLocal = g.Key.IdLocal,
                                 IdItem = g.Key.IdItem,
                                 NumeroDoLote = g.Key.NumeroDoLote,
                                 DataReferencia = g.Max(m => m.DataReferencia.Value),
                                 Quantidade = g.Sum(m => m.Natureza == "ENTRADA" ? m.Quantidade : -m.Quantidade),
                                 Valor = g.Sum(m => m.Natureza == "ENTRADA" ? m.Valor : -m.Valor)
                             };

            var item = saldoAtual.FirstOrDefault();

            // With no matching movements the query yields no group.
            if (item == null)
            {
                item = new SaldoDeEstoqueDTO();
                item.IdLocal = idLocal;
                item.IdItem = idItem;
                item.NumeroDoLote = numeroDoLote;
                item.DataReferencia = DateTime.Today;
            }

            return item;
        }
    }
}
