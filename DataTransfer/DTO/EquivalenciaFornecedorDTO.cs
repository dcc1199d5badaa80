/*
 * Holds one supplier equivalence: supplier id, equivalent id, class, value and a byte-array
 * timestamp.
 */
namespace DataTransfer.DTO
{
    public class EquivalenciaFornecedorDTO
    {
        public string Classe { get; set; }
        public int Id { get; set; }
        public int IdEquivalente { get; set; }
        public int IdFornecedor { get; set; }
        public byte[] TimeStamp { get; set; }
        public string Valor { get; set; }
    }
}
