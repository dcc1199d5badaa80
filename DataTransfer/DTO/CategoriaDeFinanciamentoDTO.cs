/*
 * A financing category with its id, name and TimeStamp bytes.
 */
namespace DataTransfer.DTO
{
    public class CategoriaDeFinanciamentoDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
