/*
 * Sales order header for a client and company, with its issue date and order number, plus Item
 * lines that point back through IdPedido.
 */
namespace Domain
{
    public class PedidoDeVendaBO : Domain.BasicBO
    {
        public System.Collections.Generic.List<Domain.PedidoDeVendaBO.Item> Itens { get; set; } = new System.Collections.Generic.List<Domain.PedidoDeVendaBO.Item>();
        public System.DateTime DataDeEmissao { get; set; }
        public int Id { get; set; }
        public int IdCliente { get; set; }
        public int IdEmpresa { get; set; }
        public string NumeroDoPedido { get; set; }
        public byte[] TimeStamp { get; set; }

        public class Item : Domain.BasicBO
        {
            public int Id { get; set; }
            public int IdItemDeEstoque { get; set; }
            public int? IdLavoura { get; set; }
            public int? IdLocalDeArmazenagem { get; set; }
            public int IdPedido { get; set; }
            public decimal PrecoUnitario { get; set; }
            public decimal Quantidade { get; set; }
            /// <summary>
            /// Stored independently of PrecoUnitario and Quantidade; nothing here turns 2 × 10.00
            /// into 20.00 or checks that the three agree.
            /// </summary>
            public decimal Valor { get; set; }
        }
    
        /// <summary>
        /// Appends lines as given, creating Itens first if it was set to null.
        /// </summary>
        public void AdicionaItens(System.Collections.Generic.IEnumerable<Domain.PedidoDeVendaBO.Item> itens)
        {
            (Itens ?? (Itens = new System.Collections.Generic.List<Domain.PedidoDeVendaBO.Item>())).AddRange(itens);
        }
    }
}
