/*
 * Describes a company bank account: bank, agency and number, business unit, optional linked
 * account and final beneficiary. It also holds billing and payment settings such as wallet,
 * assignor code, next "nosso número", payment file number, due day and whether repeated return
 * names or sequences are accepted. Authorized users are ids in a list that starts empty. The
 * ledger account is resolved on demand through the associated repository.
 */
namespace Domain.Financeiro
{
    public class ContaCorrenteBO : BasicBO
    {
        public System.Collections.Generic.List<int> IdsUsuariosAutorizados { get; set; } = new System.Collections.Generic.List<int>();
        public bool AceitarRepeticaoDeNomeDeRetorno { get; set; }
        public bool AceitarRepeticaoDeSequenciaDeRetorno { get; set; }
        public bool Aceite { get; set; }
        public bool CobrancaRegistrada { get; set; }
        public string CodigoAgencia { get; set; }
        public string CodigoAgenciaBeneficiarioFinal { get; set; }
        public string CodigoDaCarteiraDeCobranca { get; set; }
        public string CodigoDoCedente { get; set; }
        public string CodigoDoConvenioDePagamentos { get; set; }
        public string CodigoTransmissaoCobranca { get; set; }
        public int? DiaDeVencimento { get; set; }
        public int IdBanco { get; set; }
        public int? IdBeneficiarioFinal { get; set; }
        public int? IdContaContabil { get; set; }
        /// <summary>The ledger account this bank account posts to, read through the repositories it is associated with.</summary>
        public ContabilidadeGerencial.ContaContabilBO ContaContabil => IdContaContabil.HasValue ? Repositorio?.ContasContabeis.ConsultaConta(IdContaContabil.Value) : null;
        public int? IdContaCorrenteVinculada { get; set; }
        public int IdEmpresa { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
        public string InstrucoesCaixa { get; set; }
        public string Nome { get; set; }
        public string NomeLogotipoBoleto { get; set; }
        public string Numero { get; set; }
        public string NumeroContaBeneficiarioFinal { get; set; }
        /// <summary>
        /// Stored as a plain counter, and this class never advances it.
        /// </summary>
        public int NumeroDoArquivoDePagamentos { get; set; }
        public bool PossuiCobranca { get; set; }
        /// <summary>
        /// Kept as a string, so this class never increments it.
        /// </summary>
        public string ProximoNossoNumero { get; set; }
        public string Situacao { get; set; }
        public string TipoDeConta { get; set; }
    }
}
