/*
 * Logs a change to a stock item's description for SPED: the previous description, when it changed,
 * the period it covers, and a nullable export date.
 */
namespace Domain.Financeiro
{
    public class AlteracaoItemSpedBO
    {
        public System.DateTime DataAlteracao { get; set; }
        public System.DateTime? DataExportacao { get; set; }
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }
        public string DescricaoAnterior { get; set; }
        public int Id { get; set; }
        public int IdItemDeEstoque { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
