/*
 * One sales order with its issue date, number, client and company, and its items. Each item names
 * a stock item with its price, quantity and value. It is data only: Item.Valor is stored beside
 * PrecoUnitario and Quantidade, not computed from them, and Itens stays null until set.
 */
namespace DataTransfer.DTO
{
    public class PedidoDeVendaDTO
    {
        public System.Collections.Generic.List<Item> Itens { get; set; }

        public System.DateTime DataDeEmissao { get; set; }
        public int Id { get; set; }
        public DataTransfer.DTO.PedidoDeVendaDTO.Cliente InfoCliente { get; set; }
        public DataTransfer.DTO.PedidoDeVendaDTO.Empresa InfoEmpresa { get; set; }
        public string NumeroDoPedido { get; set; }

        public class Cliente
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class Empresa
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class Item
        {
            public int Id { get; set; }
            public int IdPedido { get; set; }
            public int IdItemDeEstoque { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            /// <summary>
            /// IdLocalDeArmazenagem and IdLavoura are nullable, so an item may leave them unset.
            /// </summary>
            public int? IdLocalDeArmazenagem { get; set; }
            public int? IdLavoura { get; set; }
            public decimal PrecoUnitario { get; set; }
            public decimal Quantidade { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
