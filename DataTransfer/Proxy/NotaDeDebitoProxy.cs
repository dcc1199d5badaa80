/*
 * Summary row of a debit note: client, issue date, contact, notes, item and discount values, and
 * an optional invoice.
 */
using System;
namespace DataTransfer.Proxy
{
    public class NotaDeDebitoProxy
    {
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public int IdCliente { get; set; }
        public string NomeDoCliente { get; set; }
        public DateTime DataDeEmissao { get; set; }
        public string NomeDoContato { get; set; }
        public string Observacoes { get; set; }
        public decimal ValorDosItens { get; set; }
        public decimal ValorDoDesconto { get; set; }
        public int? IdFatura { get; set; }
        /// <summary>
        /// Computed on each read and never stored: items 150.00 with discount 20.00 give 130.00,
        /// and a discount above the items gives a negative value.
        /// </summary>
        public decimal ValorLiquido => ValorDosItens - ValorDoDesconto;
    }
}
