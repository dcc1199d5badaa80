/*
 * A customer/supplier category with its id, name, active flag and TimeStamp bytes.
 */
namespace DataTransfer.DTO
{
    public class CategoriaDeClienteFornecedorDTO
    {
        public bool Ativa { get; set; }
        public int Id { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
