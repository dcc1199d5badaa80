/*
 * Carries a debit note to a client with its items, discount, accounting targets and reference and
 * due dates. ValorDosItens and ValorLiquido are computed on each read, so they follow any change
 * to Itens or ValorDoDesconto.
 */
using System.Linq;
using System;
using System.Collections.Generic;
namespace DataTransfer.DTO
{
    public class NotaDeDebitoDTO
    {

        public class Item
        {
            public int Id { get; set; }
            public int IdNota { get; set; }
            public DateTime DataDoDocumento { get; set; }
            public string NumeroDoDocumento { get; set; }
            public int? IdFornecedor { get; set; }
            public string NomeDoFornecedor { get; set; }
            public string Descricao { get; set; }
            public decimal Valor { get; set; }
            public string Origem { get; set; }
            public int IdOrigem { get; set; }
        }
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public string NomeDaEmpresa { get; set; }
        public int IdCliente { get; set; }
        public string NomeDoCliente { get; set; }
        public DateTime DataDeEmissao { get; set; }
        public int IdContaCredito { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
        public int? IdCentroDeCusto { get; set; }
        public decimal ValorDoDesconto { get; set; }
        public string Observacoes { get; set; }
        public string NomeDoContato { get; set; }
        public DateTime? DataDeReferenciaInicial { get; set; }
        public DateTime? DataDeReferenciaFinal { get; set; }
        public DateTime? DataDeVencimento { get; set; }
        /// <summary>
        /// Has no initializer, so it is null until assigned.
        /// </summary>
        public List<Item> Itens { get; set; }
        /// <summary>
        /// A null Itens counts as zero instead of throwing; items of 100 and 50.25 give 150.25.
        /// </summary>
        public decimal ValorDosItens => Itens?.Sum(i => i.Valor) ?? 0m;
        /// <summary>
        /// The result is not clamped: a discount of 200 on 150.25 of items gives -49.75.
        /// </summary>
        public decimal ValorLiquido => ValorDosItens - ValorDoDesconto;
    }
}
