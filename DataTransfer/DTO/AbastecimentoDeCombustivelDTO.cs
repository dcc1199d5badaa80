/*
 * Carries one fuel fill-up: a stock item taken from a storage place in an agricultural year on a
 * reference date, the quantity, a whole-number hour-meter or odometer reading, and optional
 * machine, operation, operator and farm ids.
 */
namespace DataTransfer.DTO
{
    public class AbastecimentoDeCombustivelDTO
    {
        public int Id { get; set; }
        public int IdAnoAgricola { get; set; }
        public int IdLocalDeArmazenagem { get; set; }
        public int IdItemDeEstoque { get; set; }
        public int? IdItemDeImobilizado { get; set; }
        public int? IdOperacao { get; set; }
        public int? IdOperador { get; set; }
        public int? IdFazenda { get; set; }
        public System.DateTime DataReferencia { get; set; }
        public decimal Quantidade { get; set; }
        public int HorimetroOdometro { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
