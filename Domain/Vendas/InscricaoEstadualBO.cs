/*
 * Holds a company's state tax registration and its settings for issuing NF-e, CT-e and MDF-e, as
 * plain properties with no logic. Each document type has its own ambiente string, série string and
 * automatic-numbering flag. The NF-e ones are AmbienteNFe, SerieNF and IsNumeracaoAutomatica,
 * without the suffix the other two carry.
 */
namespace Domain.Vendas
{
    public class InscricaoEstadualBO : Domain.BasicBO
    {
        public string AmbienteCTe { get; set; }
        public string AmbienteMDFe { get; set; }
        public string AmbienteNFe { get; set; }
        public bool Ativa { get; set; }
        public System.DateTime? DataEHoraContingencia { get; set; }
        public int Id { get; set; }
        public int? IdContabilista { get; set; }
        public int IdEmpresa { get; set; }
        public int? IdEndereco { get; set; }
        public int? IndicadorAtividadeSped { get; set; }
        public bool IsEmissaoDeNFeHabilitada { get; set; }
        public bool IsNumeracaoAutomatica { get; set; }
        public bool IsNumeracaoAutomaticaCTe { get; set; }
        public bool IsNumeracaoAutomaticaMDFe { get; set; }
        public string ModoCTe { get; set; }
        public string ModoNFe { get; set; }
        public string Nome { get; set; }
        public string Numero { get; set; }
        public string PerfilEFD { get; set; }
        public bool PossuiDireitoCreditoIcms { get; set; }
        public string SerieCTe { get; set; }
        public string SerieMDFe { get; set; }
        public string SerieNF { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
