/*
 * Carries an adjustment that shifts a value on a ledger account from an original reference date to
 * an adjusted one, for one company, optionally tied to a posting and a business unit.
 */
namespace DataTransfer.DTO
{
    public class AjusteDeCompetenciaDTO
    {
        public System.DateTime DataDeReferenciaAjustada { get; set; }
        public System.DateTime DataDeReferenciaOriginal { get; set; }
        public int Id { get; set; }
        public int IdContaContabil { get; set; }
        public int IdEmpresa { get; set; }
        /// <summary>
        /// Null when the adjustment stands on its own, without a posting.
        /// </summary>
        public int? IdLancamento { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
        public string NumeroDocumento { get; set; }
        public string Observacoes { get; set; }
        public byte[] TimeStamp { get; set; }
        public decimal Valor { get; set; }
    }
}
