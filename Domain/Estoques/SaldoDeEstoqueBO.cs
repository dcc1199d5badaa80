/*
 * Holds the quantity and value of an item's stock at a location and lot on a reference date.
 * Unlike the stock classes around it, it does not derive from BasicBO.
 */
namespace Domain.Estoques
{
    public class SaldoDeEstoqueBO
    {
        public decimal Valor { get; set; }
        public decimal Quantidade { get; set; }
        public System.DateTime DataReferencia { get; set; }
        public string NumeroDoLote { get; set; }
        public int IdItem { get; set; }
        public int IdLocal { get; set; }
    }
}
