/*
 * A services receipt with header data and a BindingList of lines, each with a credit account,
 * business unit and value. ValorTotal is worked out again on every read from the lines and the
 * discount.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace DataTransfer.DTO
{
    public class ReciboDeServicosDTO
    {
        public int Id { get; set; }
        public byte[] TimeStamp { get; set; }
        public DateTime DataDeEmissao { get; set; }
        public DateTime DataDeVencimento { get; set; }
        public int IdEmpresa { get; set; }
        public string NomeDaEmpresa { get; set; }
        public int IdCliente { get; set; }
        public string NomeDoCliente { get; set; }
        public decimal ValorDoDesconto { get; set; }
        public string Observacoes { get; set; }
        public BindingList<Item> Itens { get; set; } = new BindingList<Item>();
        /// <summary>
        /// Lines of 100 and 50 with a discount of 30 give 120. A null Itens counts as 0, which
        /// leaves the discount as a negative total.
        /// </summary>
        public decimal ValorTotal => (Itens?.Sum(i => i.Valor) ?? 0m) - ValorDoDesconto;

        public class Item
        {
            public int Id { get; set; }
            public int IdRecibo { get; set; }
            public int IdContaCredito { get; set; }
            public int IdUnidadeDeNegocio { get; set; }
            public string Descricao { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
