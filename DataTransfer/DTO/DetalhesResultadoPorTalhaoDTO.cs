/*
 * Shapes the detail of one ledger account within one cost centre as a list of movement lines.
 * IsSaldoInicial and IsSaldoFinal mark the balance lines, and the date and amounts are nullable so
 * any line can leave them empty.
 */
namespace DataTransfer.DTO
{
    public class DetalhesResultadoPorTalhaoDTO
    {
        public string DescricaoDaContaContabil { get; set; }
        public string NomeDoCentroDeCustos { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.DetalhesResultadoPorTalhaoDTO.Detalhe> Detalhes { get; set; }

        public class Detalhe
        {
            public string Descricao { get; set; }
            public bool IsSaldoFinal { get; set; }
            public bool IsSaldoInicial { get; set; }
            public int IdMovimentacao { get; set; }
            public System.DateTime? Data { get; set; }
            public string Documento { get; set; }
            public decimal? ValorDebito { get; set; }
            public decimal? ValorCredito { get; set; }
            public decimal? ValorSaldo { get; set; }
        }
    }
}
