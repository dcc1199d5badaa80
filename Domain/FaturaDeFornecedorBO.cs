/*
 * Records a supplier invoice with supplier, entry date and amount. It is identified by both an int
 * Id and a Guid Uid.
 */
namespace Domain
{
    public class FaturaDeFornecedorBO : Domain.BasicBO
    {
        public System.DateTime DataDeEntrada { get; set; }
        public int Id { get; set; }
        public int IdFornecedor { get; set; }
        public byte[] TimeStamp { get; set; }
        public System.Guid Uid { get; set; }
        public decimal Valor { get; set; }
    }
}
