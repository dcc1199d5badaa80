/*
 * One transport unit of a CT-e's electronic invoice, linked by IdNFeDeCTe, with its seal numbers
 * in one string.
 */
namespace DataTransfer.DTO.CTeDTO
{
    public class UnidadeDeTransporteDeNFeDTO
    {
        public int Id { get; set; }
        public string Identificacao { get; set; }
        public int IdNFeDeCTe { get; set; }
        public string NumerosDosLacres { get; set; }
        public int Tipo { get; set; }
    }
}
