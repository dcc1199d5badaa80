/*
 * Carries a list of sales order summaries. Normaliza prepares them by trimming names and deriving
 * PrecoMedio, which holds the right value only after it runs.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class PedidosDeVendaDTO
    {
        public List<Pedido> Pedidos { get; set; }

        /// <summary>Lista nunca nula, nomes aparados e o preço médio de cada pedido (valor sobre quantidade).</summary>
        public void Normaliza()
        {
            Pedidos = Pedidos ?? new List<Pedido>();
            foreach (var p in Pedidos)
            {
                p.NomeDaEmpresa = p.NomeDaEmpresa?.Trim(); p.NomeDoCliente = p.NomeDoCliente?.Trim();
                // A zero quantity gives 0 instead of a division by zero. Otherwise the result is
                // rounded to four places, so Valor 1000 over Quantidade 3 gives 333.3333.
                p.PrecoMedio = p.Quantidade == 0 ? 0 : System.Math.Round(p.Valor / p.Quantidade, 4);
            }
        }

        public class Pedido
        {
            public int Id { get; set; }
            public string NumeroDoPedido { get; set; }
            public System.DateTime DataDeEmissao { get; set; }
            public int IdEmpresa { get; set; }
            public string NomeDaEmpresa { get; set; }
            public int IdCliente { get; set; }
            public string NomeDoCliente { get; set; }
            public decimal Quantidade { get; set; }
            public decimal Valor { get; set; }
            public decimal PrecoMedio { get; set; }
        }
    }
}
