namespace DataTransfer.DTO
{
    /// <summary>O que volta ao sistema de frotas sobre a nota de uma oficina (fornecedor) numa ordem de serviço: de peças e/ou de serviços.</summary>
    public class RetornoFornecedorJMKDTO
    {
        public int NumeroDaOS { get; set; }
        public string NumeroNotaFiscal { get; set; }
        public System.DateTime DataPagamento { get; set; }
        public bool IsPecas { get; set; }
        public bool IsServicos { get; set; }
    }
}
