/*
 * Carries a municipality with its IBGE and Tom codes as strings, its state's id, name and
 * abbreviation, and a TimeStamp byte array.
 */
namespace DataTransfer.DTO
{
    public class MunicipioDTO
    {
        public string CodigoIBGE { get; set; }
        public string CodigoTom { get; set; }
        public int Id { get; set; }
        public int IdEstado { get; set; }
        public string Nome { get; set; }
        public string NomeDoEstado { get; set; }
        public string SiglaDoEstado { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
