/*
 * One integration of a supplier note: its type, date and value, the id of the object it ties to,
 * and a fatura Guid.
 */
namespace Domain.Compras
{
    public class IntegracaoDeNotaFiscalDeFornecedorBO : Domain.BasicBO
    {
        public System.Guid UidFatura { get; set; }
        public System.DateTime Data { get; set; }
        public int Id { get; set; }
        public int IdNotaFiscal { get; set; }
        public int IdObjeto { get; set; }
        public decimal Valor { get; set; }
        public byte[] TimeStamp { get; set; }
        public string TipoDeIntegracao { get; set; }
    }
}
