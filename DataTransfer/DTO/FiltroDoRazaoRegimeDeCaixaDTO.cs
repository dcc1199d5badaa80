/*
 * Cash-basis ledger for one account between two dates, each end under its own Considerar… flag,
 * narrowed by companies, business units and cost centres.
 */
namespace DataTransfer.DTO
{
    public class FiltroDoRazaoRegimeDeCaixaDTO
    {
        public bool ConsiderarDataFinal { get; set; }
        public bool ConsiderarDataInicial { get; set; }
        public int IdContaContabil { get; set; }
        public System.DateTime DataInicial { get; set; }
        public System.DateTime DataFinal { get; set; }
        /// <summary>
        /// All three lists start empty, never null, on a new instance.
        /// </summary>
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; } = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<int> IdsUnidadesDeNegocios { get; set; } = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<int> IdsCentrosDeCustos { get; set; } = new System.Collections.Generic.List<int>();
    }
}
