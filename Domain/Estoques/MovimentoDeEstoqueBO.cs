/*
 * Records one stock movement of an item at a location: quantity, value, average cost, lot, unit
 * and volume data, an optional weighing, the user and times, and the source record given by Origem
 * and IdOrigem.
 */
namespace Domain.Estoques
{
    public class MovimentoDeEstoqueBO : Domain.BasicBO
    {
        /// <summary>
        /// Valor, Quantidade and CustoMedio are independent stored values, and this class derives
        /// none of them from the others.
        /// </summary>
        public decimal Valor { get; set; }
        public decimal Quantidade { get; set; }
        public string NumeroDocumento { get; set; }
        public decimal? NumeroDeVolumes { get; set; }
        public int? IdUnidadeDeVolume { get; set; }
        public int? IdUnidadeDeMedida { get; set; }
        public int? IdPesagem { get; set; }
        public string Historico { get; set; }
        public decimal CustoMedio { get; set; }
        public string NumeroDoLote { get; set; }
        public string Natureza { get; set; }
        public decimal Multiplo { get; set; }
        public int IdUsuario { get; set; }
        public System.DateTime DataEHora { get; set; }
        public System.DateTime DataReferencia { get; set; }
        public int Id { get; set; }
        public int IdItem { get; set; }
        public int IdLocal { get; set; }
        public int IdOrigem { get; set; }
        public string Origem { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
