/*
 * Holds a currency's buy and sell values on one date, keyed to the currency by IdMoeda.
 */
namespace Domain.Financeiro
{
    public class ValorDeMoedaBO : Domain.BasicBO
    {
        public System.DateTime Data { get; set; }
        public int Id { get; set; }
        public int IdMoeda { get; set; }
        public byte[] TimeStamp { get; set; }
        public decimal ValorCompra { get; set; }
        public decimal ValorVenda { get; set; }
    }
}
