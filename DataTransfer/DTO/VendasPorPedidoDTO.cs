/*
 * Sales grouped by order line, with report totals. Normaliza fills each line's unit price from its
 * value and quantity, then recomputes both totals from the lines.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class VendasPorPedidoDTO
    {
        public List<Pedido> Pedidos { get; set; }
        public decimal QuantidadeTotal { get; set; }
        public decimal ValorTotal { get; set; }

        /// <summary>Preço médio de cada linha (valor / quantidade) e os totais do relatório.</summary>
        public void Normaliza()
        {
            Pedidos = Pedidos ?? new List<Pedido>();
            foreach (var p in Pedidos)
                p.PrecoUnitario = p.Quantidade == 0 ? p.PrecoUnitario : System.Math.Round(p.Valor / p.Quantidade, 4);
            // The totals are recomputed on each call and overwrite any earlier value, so right
            // after the call they match Pedidos.
            QuantidadeTotal = Pedidos.Sum(p => p.Quantidade);
            ValorTotal = Pedidos.Sum(p => p.Valor);
        }

        public class Pedido
        {
            public int Id { get; set; }
            public int IdItemDoPedido { get; set; }
            public string NumeroDoPedido { get; set; }
            public System.DateTime DataDeEmissao { get; set; }
            public int IdEmpresa { get; set; }
            public string NomeDaEmpresa { get; set; }
            public int IdCliente { get; set; }
            public string NomeDoCliente { get; set; }
            public int IdItemDeEstoque { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            public decimal Quantidade { get; set; }
            public decimal PrecoUnitario { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
