namespace DataTransfer.DTO
{
    /// <summary>O que volta ao sistema de frotas sobre a cobrança de uma ordem de serviço ao cliente (nota, recebimento, cancelamento).</summary>
    public class RetornoClienteFrotasDTO
    {
        public int NumeroDaOS { get; set; }
        public string NumeroNotaFiscal { get; set; }
        public System.DateTime DataDeEmissao { get; set; }
        public string NumeroDoRPS { get; set; }
        public string UrlNotaFiscal { get; set; }
        public System.DateTime DataRecebimento { get; set; }
        public System.DateTime? DataCancelamento { get; set; }
    }
}
