/*
 * One budget account in a tree: level, optional parent id and parent name, nature, name and an
 * Ordem string, with its TimeStamp bytes.
 */
namespace DataTransfer.DTO
{
    public class ContaDoBudgetDTO
    {
        public int Id { get; set; }
        public int Grau { get; set; }
        public int? IdContaMae { get; set; }
        public string Natureza { get; set; }
        public string Nome { get; set; }
        public string NomeDaContaMae { get; set; }
        public string Ordem { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
