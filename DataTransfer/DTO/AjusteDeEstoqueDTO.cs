/*
 * Carries one stock adjustment: item, storage place, agricultural year, date, nature, document,
 * lot, quantity, value and average cost.
 */
namespace DataTransfer.DTO
{
    public class AjusteDeEstoqueDTO
    {
        /// <summary>
        /// Whole item and place objects rather than ids, unlike the fuel fill-up, so both travel
        /// with the adjustment.
        /// </summary>
        public ItemDeEstoqueDTO Item { get; set; }
        public LocalDeArmazenagemDTO Local { get; set; }
        public decimal CustoMedio { get; set; }
        public System.DateTime DataReferencia { get; set; }
        public string Historico { get; set; }
        public int IdAnoAgricola { get; set; }
        public string Natureza { get; set; }
        public string NumeroDoDocumento { get; set; }
        public decimal Quantidade { get; set; }
        public decimal Valor { get; set; }
        public int Id { get; set; }
        public string NumeroDoLote { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
