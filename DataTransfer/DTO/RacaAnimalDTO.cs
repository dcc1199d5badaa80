/*
 * An animal breed record with its Id, name and the TimeStamp carried with it.
 */
namespace DataTransfer.DTO
{
    public class RacaAnimalDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
