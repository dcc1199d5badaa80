/*
 * Records one level of account codes with its digit count, an id and a byte-array stamp.
 */
namespace DataTransfer.DTO
{
    public class GrauDeContaContabilDTO
    {
        public int Digitos { get; set; }
        public int Grau { get; set; }
        public byte[] Timestamp { get; set; }
        public int Id { get; set; }
    }
}
