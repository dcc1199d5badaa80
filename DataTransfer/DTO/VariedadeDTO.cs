/*
 * A crop variety: name, cycle, crop id and active flag.
 */
namespace DataTransfer.DTO
{
    public class VariedadeDTO
    {
        public bool Ativo { get; set; }
        public int Ciclo { get; set; }
        public int Id { get; set; }
        public int IdCultura { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
