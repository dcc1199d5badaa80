/*
 * A payment-term band up to ValorLimite whose instalments are Prazo children, each with an
 * instalment number, days of term and percentage.
 */
namespace Domain.Financeiro
{
    public class FaixaDePrazoDePagamentoBO : Domain.BasicBO
    {
        public int Id { get; set; }
        public byte[] TimeStamp { get; set; }
        public decimal ValorLimite { get; set; }
        public System.Collections.Generic.List<Prazo> Prazos { get; set; } = new System.Collections.Generic.List<Prazo>();

        /// <summary>
        /// Appends the prazos, first assigning a new list if Prazos was set to null. Nothing checks
        /// that the percentages add up or that the instalment numbers are unique.
        /// </summary>
        public void AdicionaPrazos(System.Collections.Generic.IEnumerable<Prazo> prazos)
        {
            (Prazos ?? (Prazos = new System.Collections.Generic.List<Prazo>())).AddRange(prazos);
        }

        public class Prazo : Domain.BasicBO
        {
            public int Id { get; set; }
            public int IdFaixa { get; set; }
            public int NumeroDaParcela { get; set; }
            public int DiasDePrazo { get; set; }
            public decimal Percentagem { get; set; }
        }
    }
}
