/*
 * A vehicle with plate, RENAVAM, state, tare, optional weight and volume capacities, wheel and
 * body types, and flags for active and traction vehicles.
 */
namespace DataTransfer.DTO
{
    public class VeiculoDTO
    {
        public int Id { get; set; }
        public int? IdProprietario { get; set; }
        public int IdUnidadeDaFederacao { get; set; }
        public bool IsVeiculoDeTracao { get; set; }
        public bool IsAtivo { get; set; }
        public string Placa { get; set; }
        public string Renavam { get; set; }
        public int Tara { get; set; }
        public int? CapacidadeKg { get; set; }
        public int? CapacidadeM3 { get; set; }
        public string TipoDeRodado { get; set; }
        public string TipoDeCarroceria { get; set; }

    }
}
