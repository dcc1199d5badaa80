/*
 * Sums one item's stock movements at one location up to a reference date, adding entries and
 * subtracting all other kinds. When nothing matches, it returns a balance built from the
 * arguments.
 */
using Domain.entity;
using Domain.Estoques;
using Domain.interfaces;
using System;
using System.Data.SqlClient;
using System.Linq;

namespace DataAccess.Repository
{
    public partial class SaldoDeEstoqueRepository : RepositoryBase, ISaldoDeEstoqueRepository
    {
        public SaldoDeEstoqueBO ConsultaSaldo(int idLocal, int idItem, string numeroDoLote, DateTime dataReferencia)
        {
            // A null or empty lot number disables the lot filter, so every lot is counted. The
            // date bound is inclusive.
            var lancamentos = Db.GetTable<MovimentoDeEstoque>().Where(m => m.IdLocal == idLocal && m.IdItem == idItem && (numeroDoLote == null || numeroDoLote.Length == 0 || string.Equals(m.NumeroDoLote, numeroDoLote)) && m.DataReferencia <= dataReferencia);

            // Without a lot, the key's lot is the constant argument, so all lots merge into one
            // group.
            var result = lancamentos.GroupBy(m => new { m.IdLocal,m.IdItem,NumeroDoLote = (numeroDoLote == null || numeroDoLote.Length == 0) ? numeroDoLote : m.NumeroDoLote}).Select(g => new SaldoDeEstoqueBO() {
                IdLocal = g.Key.IdLocal,
                IdItem = g.Key.IdItem,
                NumeroDoLote = g.Key.NumeroDoLote,
                DataReferencia = g.Max(m => m.DataReferencia.Value),
                Quantidade = g.Sum(m => m.Natureza == "ENTRADA" ? m.Quantidade : -1 * m.Quantidade),
                Valor = g.Sum(m => m.Natureza == "ENTRADA" ? m.Valor : -1 * m.Valor)
            });
            // The filter fixes every key part, so at most one group forms.
            var saldo = result.FirstOrDefault();
            // No movements matched, so quantity and value are left unset.
            if (saldo == null)
            {
                saldo = new SaldoDeEstoqueBO();
                saldo.IdLocal = idLocal;
                saldo.IdItem = idItem;
                saldo.NumeroDoLote = numeroDoLote;
                saldo.DataReferencia = dataReferencia;
            }
            return saldo;
        }
    }
}
