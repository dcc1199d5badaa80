/*
 * Holds a storage-cost result for one stock item and storage place in one fortnight of a given
 * month and year. It records inbound, outbound, stock and technical-loss quantities, the
 * calculation base, and the reception and storage costs.
 */
namespace Domain.Graos
{
    public class CustoDeArmazenagemBO : BasicBO
    {
        public int Ano { get; set; }
        public decimal BaseDeCalculo { get; set; }
        public decimal CustoArmazenagem { get; set; }
        public decimal CustoRecepcao { get; set; }
        public decimal Entradas { get; set; }
        public decimal Estoque { get; set; }
        public int Mes { get; set; }
        public int NumeroDaQuinzena { get; set; }
        public decimal QuebraTecnica { get; set; }
        public decimal Saidas { get; set; }
        public int IdItemDeEstoque { get; set; }
        public int IdLocalDeArmazenagem { get; set; }
        /// <summary>
        /// Null when no technical-loss movement is linked.
        /// </summary>
        public int? IdMovimentoQuebraTecnica { get; set; }
    }
}
