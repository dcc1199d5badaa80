/*
 * Accounting ledger selection by account, companies, cost centres, business units and agricultural
 * years, with two dated ends each under its own Considerar… flag.
 */
namespace DataTransfer.DTO
{
    public class FiltroDoRazaoContabilDTO
    {
        public bool ConsiderarDataInicial { get; set; }
        public bool ConsiderarSaldoInicial { get; set; }
        public System.DateTime DataInicial { get; set; }
        public int? IdContaContabil { get; set; }
        public System.Collections.Generic.List<int> IdsCentrosDeCustos { get; set; }
        public System.Collections.Generic.List<int> IdsUnidadesDeNegocios { get; set; }
        public bool IncluirPrevisoes { get; set; }
        public bool IsCalcularSaldoInicialDoAnoAgricola { get; set; }
        /// <summary>
        /// True only for a non-null list holding at least one year, so an empty list and a null one
        /// read the same.
        /// </summary>
        public bool IsContemAnos => IdsAnosAgricolas != null && IdsAnosAgricolas.Count > 0;
        public bool ConsiderarDataFinal { get; set; }
        public System.DateTime DataFinal { get; set; }
        public System.Collections.Generic.List<int> IdsAnosAgricolas { get; set; }
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; }
    }
}
