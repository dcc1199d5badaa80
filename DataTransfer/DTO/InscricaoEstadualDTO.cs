/*
 * Describes a company's state tax registration: its number, name, active flag, optional address,
 * invoice series and the settings for automatic numbering and electronic invoice issue.
 */
namespace DataTransfer.DTO
{
    public class InscricaoEstadualDTO
    {
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public string NomeDaEmpresa { get; set; }
        public string Numero { get; set; }
        public string Nome { get; set; }
        public bool Ativa { get; set; }
        public int? IdEndereco { get; set; }
        public string SerieNF { get; set; }
        public bool IsNumeracaoAutomatica { get; set; }
        public bool IsEmissaoDeNFeHabilitada { get; set; }
        /// <summary>
        /// AmbienteNFe and ModoNFe are free strings, and nothing here restricts their values.
        /// </summary>
        public string AmbienteNFe { get; set; }
        public string ModoNFe { get; set; }
    }
}
