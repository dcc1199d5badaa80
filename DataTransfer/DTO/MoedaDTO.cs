/*
 * Carries a currency with its symbol and the buy and sell values of its latest quote; the first
 * and last quote dates are nullable and stay null when unset.
 */
namespace DataTransfer.DTO
{
    public class MoedaDTO
    {
        public System.DateTime? DataDaPrimeiraCotacao { get; set; }
        public System.DateTime? DataDaUltimaCotacao { get; set; }
        public int Id { get; set; }
        public string Nome { get; set; }
        public string Simbolo { get; set; }
        public byte[] TimeStamp { get; set; }
        public decimal ValorDaUltimaCotacaoCompra { get; set; }
        public decimal ValorDaUltimaCotacaoVenda { get; set; }
    }
}
