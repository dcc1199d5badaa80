/*
 * Describes an agricultural operation with its unit of measure, given both as an id and as an
 * abbreviation, and an active flag.
 */
namespace DataTransfer.DTO
{
    public class OperacaoAgricolaDTO
    {
        public string AbreviaturaDaUnidadeDeMedida { get; set; }
        public int Id { get; set; }
        public int IdUnidadeDeMedida { get; set; }
        public bool IsAtiva { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
