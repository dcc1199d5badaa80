/*
 * Holds one company's advance-payment account balance with a client or supplier, along with its
 * cash-flow balance and the dates of the last advance and the last settlement.
 */
namespace DataTransfer.DTO
{
    public class SaldoDeAdiantamentoDTO
    {
        public int IdContaAdiantamento { get; set; }
        public string NomeDaConta { get; set; }
        public string CaptionDaContaContabil { get; set; }
        public int IdEmpresa { get; set; }
        public string NomeDaEmpresa { get; set; }
        public string Situacao { get; set; }
        public System.DateTime? DataDoUltimoAdiantamento { get; set; }
        public System.DateTime? DataDaUltimaBaixa { get; set; }
        public int IdClienteFornecedor { get; set; }
        public decimal Saldo { get; set; }
        public decimal SaldoFluxoDeCaixa { get; set; }
        /// <summary>
        /// Joins the two ids with a hyphen: company 3 and partner 45 give "3-45". The hyphen keeps
        /// the pair 1 and 23 ("1-23") apart from the pair 12 and 3 ("12-3").
        /// </summary>
        public string ChaveEmpresaClienteFornecedor => IdEmpresa + "-" + IdClienteFornecedor;
    }
}
