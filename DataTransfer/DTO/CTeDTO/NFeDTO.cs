/*
 * Describes an electronic invoice listed on a CT-e, identified by its access key, with its
 * transport units.
 */
namespace DataTransfer.DTO.CTeDTO
{
    public class NFeDTO
    {
        public string ChaveDeAcesso { get; set; }
        public System.DateTime? DataPrevistaDeEntrega { get; set; }
        public int Id { get; set; }
        public int IdCTe { get; set; }
        public string PinSuframa { get; set; }
        /// <summary>
        /// Stays null until assigned; each unit points back through IdNFeDeCTe.
        /// </summary>
        public System.Collections.Generic.List<DataTransfer.DTO.CTeDTO.UnidadeDeTransporteDeNFeDTO> UnidadesDeTransporte { get; set; }
    }
}
