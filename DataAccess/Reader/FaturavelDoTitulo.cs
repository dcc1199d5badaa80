/*
 * Finds, for each receivable title, the billables it charges, through three joined paths. The
 * first uses the items of the title's own sales invoice. The second uses the sales invoices listed
 * in the title's invoice, other than its own. The third uses the service receipts listed in that
 * invoice. Concat keeps every row.
 */
using System.Linq;
using DataAccess.Context;
using DataAccess.DBView;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.Reader
{
    /// <summary>A billable (a fleet service order or a contract's service, with its client, unit, department and cost centre) that a receivable title
    /// charges: through the title's sales invoice, or through the sales invoices and service receipts of the title's bill.</summary>
    internal class FaturavelDoTitulo
    {
        public int IdContaAReceber { get; set; }
        public int IdCliente { get; set; }
        public string NomeDoCliente { get; set; }
        public string NomeDaUnidade { get; set; }
        public string NomeDoDepartamento { get; set; }
        public string NomeDoCentroDeCustos { get; set; }
        public string NumeroDoContrato { get; set; }
        /// <summary>
        /// Copied as is from the billable view, not divided among the titles that charge it.
        /// </summary>
        public decimal ValorTotal { get; set; }

        /// <summary>
        /// The result is deferred; callers narrow it, for example by IdContaAReceber.
        /// </summary>
        internal static IQueryable<FaturavelDoTitulo> Query(AppDataContext db)
        {
            var contas = db.GetTable<ContaAReceber>();
            var itensDeNota = db.GetTable<ItemDeNotaFiscalDeSaidaEntity>();
            var itensDeFatura = db.GetTable<ItemDeFaturaEntity>();
            var faturaveis = db.GetTable<FaturavelDBView>();
            var daNota =
                from conta in contas
                join item in itensDeNota on conta.IdNotaFiscal equals (int?)item.IdNota
                join f in faturaveis on (int?)item.Id equals f.IdItemDeNotaFiscal
                select new { conta.Id, f };
            // The IdNotaFiscal test skips the invoice item that points to the title's own sales
            // invoice, which daNota already covers. Without it, those billables would be counted
            // twice.
            var daFatura =
                from conta in contas
                join itemDeFatura in itensDeFatura on conta.IdFatura equals (int?)itemDeFatura.IdFatura
                where itemDeFatura.TipoDeOrigem == "NF DE SAÍDA" && (conta.IdNotaFiscal == null || conta.IdNotaFiscal != itemDeFatura.IdOrigem)
                join item in itensDeNota on itemDeFatura.IdOrigem equals item.IdNota
                join f in faturaveis on (int?)item.Id equals f.IdItemDeNotaFiscal
                select new { conta.Id, f };
            // Service receipts are reached only through invoice items whose TipoDeOrigem is
            // "RECIBO DE SERVIÇOS"; IdOrigem is then the receipt id.
            var doRecibo =
                from conta in contas
                join itemDeFatura in itensDeFatura on conta.IdFatura equals (int?)itemDeFatura.IdFatura
                where itemDeFatura.TipoDeOrigem == "RECIBO DE SERVIÇOS"
                join item in db.GetTable<ItemDeReciboDeServicosEntity>() on itemDeFatura.IdOrigem equals item.IdRecibo
                join f in faturaveis on (int?)item.Id equals f.IdItemDeRecibo
                select new { conta.Id, f };
            // Concat does not remove duplicates. Overlap between the first two paths is avoided
            // only by the filter in daFatura.
            return daNota.Concat(daFatura).Concat(doRecibo).Select(r => new FaturavelDoTitulo
            {
                IdContaAReceber = r.Id, IdCliente = r.f.IdCliente, NomeDoCliente = r.f.NomeDoCliente, NomeDaUnidade = r.f.NomeDaUnidade, NomeDoDepartamento = r.f.NomeDoDepartamento,
                NomeDoCentroDeCustos = r.f.NomeDoCentroDeCustos, NumeroDoContrato = r.f.NumeroDoContrato, ValorTotal = r.f.ValorTotal
            });
        }
    }
}
