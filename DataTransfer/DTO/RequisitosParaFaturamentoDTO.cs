/*
 * Holds, for one client, which documents billing requires, each as a yes/no flag, plus the raw
 * row-version bytes in Timestamp.
 */
namespace DataTransfer.DTO
{
    public class RequisitosParaFaturamentoDTO
    {
        public bool AutorizacaoDeServico { get; set; }
        public int Id { get; set; }
        public int IdCliente { get; set; }
        public string NomeDoCliente { get; set; }
        public bool NotaFiscalEmPdf { get; set; }
        public bool NotaFiscalEmXml { get; set; }
        public bool RequisicaoDeServicoExterno { get; set; }
        public byte[] Timestamp { get; set; }
    }
}
