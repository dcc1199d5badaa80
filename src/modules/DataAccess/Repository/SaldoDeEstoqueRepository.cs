/*
 * Computes stock balances by aggregating stock movement rows in the database, where movements
 * whose Natureza is "ENTRADA" add to quantity and value and any other movement subtracts. One
 * query gives the balance of a single item before a given date, optionally for one lot; the other
 * gives the current balance of every item in a location.
 */
using System;
using System.Linq;
using DataTransfer.DTO;
using Domain.entity;
using Domain.interfaces;
using System.Collections.Generic;

namespace DataAccess.Repository
{
    public partial class SaldoDeEstoqueRepository : RepositoryBase, ISaldoDeEstoqueRepository
    {
        public SaldoDeEstoqueDTO ConsultaSaldoAnteriorDTO(int idLocal, int idItem, string numeroDoLote, DateTime dataReferencia)
        {
            // When no lot number is given, the lot filter passes every row and the grouping key
            // uses a null lot, so all lots merge into one group.
            var saldos = from m in Db.GetTable<MovimentoDeEstoque>()
                    where (
                        m.IdLocal == idLocal
                        && m.IdItem == idItem
                        && (numeroDoLote == null || numeroDoLote.Length == 0 || string.Equals(m.NumeroDoLote, numeroDoLote))
                        && (
                            m.DataReferencia < dataReferencia
                        )
                    )
                    group m by new { m.IdLocal, m.IdItem, NumeroDoLote = (numeroDoLote == null || numeroDoLote.Length == 0) ? null : m.NumeroDoLote } into g
                    select new SaldoDeEstoqueDTO
                    {
                        IdLocal = g.Key.IdLocal,
                        IdItem = g.Key.IdItem,
                        NumeroDoLote = g.Key.NumeroDoLote,
                        DataReferencia = g.Max(m => m.DataReferencia.Value),
                        Quantidade = g.Sum(m => m.Natureza == "ENTRADA" ? m.Quantidade : -m.Quantidade),
                        Valor = g.Sum(m => m.Natureza == "ENTRADA" ? m.Valor : -m.Valor)
                    };
            // The local and item are fixed, and the lot is either fixed or merged, so at most one
            // group comes back.
            var saldo = saldos.FirstOrDefault();

            // With no movements before the date, a fresh DTO is returned whose DataReferencia is
            // today, not the requested date.
            if (saldo == null)
            {
                saldo = new SaldoDeEstoqueDTO();

                saldo.IdLocal = idLocal;
                saldo.IdItem = idItem;
                saldo.NumeroDoLote = numeroDoLote;
                saldo.DataReferencia = DateTime.Today;
            }

            return saldo;
        }


        /// <summary>
        /// Unlike the previous-balance query, this one applies no date filter, so every movement of
        /// the location counts.
        /// </summary>
        public Dictionary<int, SaldoDeEstoqueDTO> ListaSaldosAtuais(int idLocal)
        {
            var saldos = from m in Db.GetTable<MovimentoDeEstoque>()
                    where (
                        m.IdLocal == idLocal
                    )
                    group m by new { m.IdLocal, m.IdItem } into g
                    select new SaldoDeEstoqueDTO
                    {
                        IdLocal = g.Key.IdLocal,
                        IdItem = g.Key.IdItem,
                        DataReferencia = g.Max(m => m.DataReferencia.Value),
                        Quantidade = g.Sum(m => m.Natureza == "ENTRADA" ? m.Quantidade : -m.Quantidade),
                        Valor = g.Sum(m => m.Natureza == "ENTRADA" ? m.Valor : -m.Valor)
                    };

            // Keys are unique because groups are per item within a single location.
            return saldos.ToDictionary(s => s.IdItem);
        }
    }
}
