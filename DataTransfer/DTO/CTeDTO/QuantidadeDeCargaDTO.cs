/*
 * One cargo quantity of a CT-e, with its unit-of-measure code, measure type and insured value.
 */
namespace DataTransfer.DTO.CTeDTO
{
    public class QuantidadeDeCargaDTO
    {
        public int CodigoDaUnidadeDeMedida { get; set; }
        public int Id { get; set; }
        public int IdCTe { get; set; }
        public decimal Quantidade { get; set; }
        public string TipoDaMedida { get; set; }
        public decimal ValorAverbado { get; set; }
    }
}
