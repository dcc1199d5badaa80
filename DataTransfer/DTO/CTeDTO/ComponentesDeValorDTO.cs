/*
 * Holds one named value component of a CT-e, tied to it through IdCTe.
 */
namespace DataTransfer.DTO.CTeDTO
{
    public class ComponentesDeValorDTO
    {
        public int Id { get; set; }
        public int IdCTe { get; set; }
        public string Nome { get; set; }
        public decimal Valor { get; set; }
    }
}
