/*
 * One transport unit of a CT-e's invoice, linked by IdNFDeCTe, with its seal numbers in one
 * string.
 */
namespace DataTransfer.DTO.CTeDTO
{
    public class UnidadeDeTransporteDeNFDTO
    {
        public int Id { get; set; }
        public string Identificacao { get; set; }
        public int IdNFDeCTe { get; set; }
        public string NumerosDosLacres { get; set; }
        public int Tipo { get; set; }
    }
}
