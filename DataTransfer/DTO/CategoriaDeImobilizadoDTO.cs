/*
 * A fixed-asset category with its id, name and TimeStamp bytes.
 */
namespace DataTransfer.DTO
{
    public class CategoriaDeImobilizadoDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
