/*
 * Holds the tax setup of an operation type: CFOP, CST and CSOSN codes, ICMS base modes, and rates
 * for ICMS, IPI, PIS and COFINS. It also has flags for activity, accounting, NF-e and a required
 * sale contract. These are plain properties, and no tax is computed here.
 */
namespace Domain.Vendas
{
    public class NaturezaDeOperacaoBO : Domain.BasicBO
    {
        /// <summary>
        /// Rates are nullable decimals, so null (no rate given) is distinct from 0. No unit or
        /// scale is fixed in this class.
        /// </summary>
        public decimal? AliquotaCofins { get; set; }
        public decimal? AliquotaCofinsSt { get; set; }
        public decimal? AliquotaIcms { get; set; }
        public decimal? AliquotaIcmsSt { get; set; }
        public decimal? AliquotaIpi { get; set; }
        public decimal? AliquotaPis { get; set; }
        public decimal? AliquotaPisSt { get; set; }
        public string CEnqIpi { get; set; }
        public int? Cfop { get; set; }
        public string CodigoBeneficioFiscalUF { get; set; }
        public string Csosn { get; set; }
        public string CstCofins { get; set; }
        public string CstIcms { get; set; }
        public string CstIpi { get; set; }
        public string CstPis { get; set; }
        public string Descricao { get; set; }
        public int Id { get; set; }
        public string InformacoesAdicionaisFisco { get; set; }
        public bool IsAtiva { get; set; }
        public bool IsContabilizavel { get; set; }
        public bool IsContratoDeVendaObrigatorio { get; set; }
        public bool IsHabilitadoParaNFe { get; set; }
        public bool IsMovimentacaoDeMercadorias { get; set; }
        public string ModalidadeBcIcms { get; set; }
        public string ModalidadeBcIcmsSt { get; set; }
        public string Nome { get; set; }
        public decimal? PercReducaoBcIcms { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
