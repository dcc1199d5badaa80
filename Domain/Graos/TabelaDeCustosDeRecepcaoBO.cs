/*
 * Holds a reception-cost table for one stock item as a list of moisture bands, each band with a
 * cost per tonne. Neither the table nor its bands derive from BasicBO.
 */
namespace Domain.Graos
{
    public class TabelaDeCustosDeRecepcaoBO
    {
        public System.Collections.Generic.List<Domain.Graos.TabelaDeCustosDeRecepcaoBO.Faixa> Faixas { get; set; } = new System.Collections.Generic.List<Domain.Graos.TabelaDeCustosDeRecepcaoBO.Faixa>();
        public bool Ativa { get; set; }
        public int Id { get; set; }
        public int IdItemDeEstoque { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }

        /// <summary>
        /// A band is a single moisture value paired with its cost. The list is not sorted by
        /// Umidade here, so any lookup must not assume an order.
        /// </summary>
        public class Faixa
        {
            public decimal CustoPorTonelada { get; set; }
            public int Id { get; set; }
            public int IdTabela { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal Umidade { get; set; }
        }
    
        /// <summary>
        /// Recreates the list if it was set to null, then appends. The bands' IdTabela is left
        /// exactly as given.
        /// </summary>
        public void AdicionaFaixas(System.Collections.Generic.IEnumerable<Domain.Graos.TabelaDeCustosDeRecepcaoBO.Faixa> itens)
        {
            (Faixas ?? (Faixas = new System.Collections.Generic.List<Domain.Graos.TabelaDeCustosDeRecepcaoBO.Faixa>())).AddRange(itens);
        }
    }
}
