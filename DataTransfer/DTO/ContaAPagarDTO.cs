/*
 * A payable of a contract, with its document, due and last-payment dates, origin, and principal
 * and total amounts both owed and paid.
 */
namespace DataTransfer.DTO
{
    public class ContaAPagarDTO
    {
        public System.DateTime? DataDoUltimoPagamento { get; set; }
        public System.DateTime? DataVencimento { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Nullable, unlike Id.
        /// </summary>
        public int? IdContaAPagar { get; set; }
        public int IdContrato { get; set; }
        /// <summary>
        /// Null when the payable has no origin row; Origem names the kind.
        /// </summary>
        public int? IdOrigem { get; set; }
        public string Origem { get; set; }
        public string NumeroDocumento { get; set; }
        public decimal ValorAcrescimosEDescontos { get; set; }
        public decimal ValorPrincipal { get; set; }
        public decimal ValorPrincipalPago { get; set; }
        /// <summary>
        /// The total is kept beside the principal and the additions and discounts; nothing here
        /// checks that they agree.
        /// </summary>
        public decimal ValorTotal { get; set; }
        public decimal ValorTotalPago { get; set; }
    }
}
