/*
 * A payment-term band up to a limit value, split into numbered installments that each have days of
 * term and a percentage.
 */
namespace DataTransfer.DTO
{
    public class FaixaDePrazoDePagamentoDTO
    {
        public int Id { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.FaixaDePrazoDePagamentoDTO.Prazo> Prazos { get; set; }
        public byte[] TimeStamp { get; set; }
        public decimal ValorLimite { get; set; }

        public class Prazo
        {
            public int Id { get; set; }
            /// <summary>
            /// IdFaixa refers back to the band's Id.
            /// </summary>
            public int IdFaixa { get; set; }
            public int NumeroDaParcela { get; set; }
            public int DiasDePrazo { get; set; }
            public decimal Percentagem { get; set; }
        }
    }
}
