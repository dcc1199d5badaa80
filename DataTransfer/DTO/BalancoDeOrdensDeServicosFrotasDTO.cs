/*
 * Lists fleet service orders, each with its parts and service values, the supplier's payable, and
 * the billing and receipt from the client. Normaliza replaces a null list with an empty one and
 * builds Total as a new Item. Total holds the sum, across all items, of every one of the fourteen
 * decimal fields. The id, name and date fields of Total stay at their defaults. Call Normaliza
 * after Itens is complete, because Total does not change when items change later.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    /// <summary>Each fleet service order with what it cost (supplier's payable), was billed and received from the client.</summary>
    public class BalancoDeOrdensDeServicosFrotasDTO
    {
        public List<Item> Itens { get; set; }
        public Item Total { get; set; }

        /// <summary>The total line adds up the values of every order.</summary>
        public void Normaliza()
        {
            Itens = Itens ?? new List<Item>();
            // A sum over an empty list is zero, so with no orders Total is a line of zeros.
            // Example: two orders with ValorPago 100 and 50 give Total.ValorPago 150.
            Total = new Item
            {
                ValorDasPecas = Itens.Sum(i => i.ValorDasPecas), ValorDosServicos = Itens.Sum(i => i.ValorDosServicos), ValorTotal = Itens.Sum(i => i.ValorTotal),
                ValorContasAPagar = Itens.Sum(i => i.ValorContasAPagar), ValorPago = Itens.Sum(i => i.ValorPago), ValorAPagar = Itens.Sum(i => i.ValorAPagar),
                ValorFaturado = Itens.Sum(i => i.ValorFaturado), ValorFaturamentoAutorizado = Itens.Sum(i => i.ValorFaturamentoAutorizado),
                ValorAguardandoAutorizacao = Itens.Sum(i => i.ValorAguardandoAutorizacao), ValorAguardandoEncaminhamento = Itens.Sum(i => i.ValorAguardandoEncaminhamento),
                ValorRecebido = Itens.Sum(i => i.ValorRecebido), ValorRecebidoPorAdiantamento = Itens.Sum(i => i.ValorRecebidoPorAdiantamento),
                ValorCancelado = Itens.Sum(i => i.ValorCancelado), ValorAReceber = Itens.Sum(i => i.ValorAReceber)
            };
        }

        public class Item
        {
            public int IdCliente { get; set; }
            public string NomeFantasiaDoCliente { get; set; }
            public string NomeDoDepartamento { get; set; }
            public int NumeroDaOS { get; set; }
            /// <summary>
            /// Medicao and NumeroDoOrcamento are nullable and may be absent.
            /// </summary>
            public int? Medicao { get; set; }
            public int? NumeroDoOrcamento { get; set; }
            public System.DateTime DataDeEntrada { get; set; }
            public int IdFornecedor { get; set; }
            public string NomeDoFornecedor { get; set; }
            public decimal ValorDasPecas { get; set; }
            public decimal ValorDosServicos { get; set; }
            public decimal ValorTotal { get; set; }
            public System.DateTime? DataEmissaoContaAPagar { get; set; }
            public System.DateTime? VencimentoContaAPagar { get; set; }
            public System.DateTime? DataPagamento { get; set; }
            public decimal ValorAPagar { get; set; }
            public int? NumeroDaNota { get; set; }
            public System.DateTime? DataDeEmissao { get; set; }
            public System.DateTime? DataDeVencimento { get; set; }
            public System.DateTime? DataRecebimento { get; set; }
            public decimal ValorAReceber { get; set; }
            public decimal ValorAguardandoAutorizacao { get; set; }
            public decimal ValorAguardandoEncaminhamento { get; set; }
            public decimal ValorCancelado { get; set; }
            public decimal ValorContasAPagar { get; set; }
            public decimal ValorFaturado { get; set; }
            public decimal ValorFaturamentoAutorizado { get; set; }
            public decimal ValorPago { get; set; }
            public decimal ValorRecebido { get; set; }
            public decimal ValorRecebidoPorAdiantamento { get; set; }
        }
    }
}
