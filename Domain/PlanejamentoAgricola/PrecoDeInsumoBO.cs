/*
 * Unit price of one stock item for an agricultural year and safra, with key and TimeStamp.
 */
namespace Domain.PlanejamentoAgricola
{
    public class PrecoDeInsumoBO : Domain.BasicBO
    {
        public int Id { get; set; }
        public int IdAnoAgricola { get; set; }
        public int IdItemDeEstoque { get; set; }
        public decimal PrecoUnitario { get; set; }
        public string Safra { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
