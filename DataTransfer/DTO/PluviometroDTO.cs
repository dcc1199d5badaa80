/*
 * A single rain gauge as edited, with its farm Id and a byte-array TimeStamp carried along with
 * the record.
 */
namespace DataTransfer.DTO
{
    public class PluviometroDTO
    {
        public string NomeDaFazenda { get; set; }
        public bool Ativo { get; set; }
        public int Id { get; set; }
        public int IdFazenda { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
