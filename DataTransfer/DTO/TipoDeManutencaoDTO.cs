/*
 * A maintenance type: a description, an active flag and free-text notes, with its Id and
 * TimeStamp.
 */
namespace DataTransfer.DTO
{
    public class TipoDeManutencaoDTO
    {
        public string Descricao { get; set; }
        public int Id { get; set; }
        public bool IsAtivo { get; set; }
        public string Observacoes { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
