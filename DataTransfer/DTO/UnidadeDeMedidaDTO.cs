/*
 * A unit of measure: an abbreviation, a multiple of an optional basic unit, and an optional factor
 * for converting to kilograms.
 */
namespace DataTransfer.DTO
{
    public class UnidadeDeMedidaDTO
    {
        public string Abreviatura { get; set; }
        public decimal? FatorDeConversaoParaKg { get; set; }
        public int Id { get; set; }
        public int? IdUnidadeBasica { get; set; }
        public decimal Multiplo { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
