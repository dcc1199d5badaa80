/*
 * Holds a receipt with its issue date, text and amount, tied to its source record by the Origem
 * label and the IdOrigem key.
 */
namespace Domain.Financeiro
{
    public class ReciboBO : Domain.BasicBO
    {
        public System.DateTime DataDeEmissao { get; set; }
        public int Id { get; set; }
        public int IdOrigem { get; set; }
        public string Origem { get; set; }
        public string Texto { get; set; }
        public byte[] TimeStamp { get; set; }
        public decimal Valor { get; set; }
    }
}
