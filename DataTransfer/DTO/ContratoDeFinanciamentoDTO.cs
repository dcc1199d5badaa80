namespace DataTransfer.DTO
{
    public class ContratoDeFinanciamentoDTO
    {

        public class ParcelaDTO
        {
            public System.DateTime DataDeVencimento { get; set; }
            public int DiasTranscorridos { get; set; }
            public int Id { get; set; }
            public int IdContrato { get; set; }
            public decimal PercentagemDeJuros { get; set; }
            public int Sequencia { get; set; }
            public decimal ValorDaAmortizacao { get; set; }
            public decimal ValorDaPrestacao { get; set; }
            public decimal ValorDoSaldoDevedor { get; set; }
            public decimal ValorDosJuros { get; set; }
            public decimal ValorDosJurosAPagar { get; set; }
        }
    }
}
