/*
 * Lists payable titles tied to a client. Each one has company, client and supplier names,
 * document, instalment and order numbers, dates, and amounts on both sides: paid, received,
 * billed, billing authorised, awaiting authorisation or dispatch, received by advance, and gross
 * and net invoice totals.
 */
namespace DataTransfer.DTO
{
    public class ContasAPagarVinculadasAContasAReceberDTO
    {
        public System.Collections.Generic.List<Item> Itens { get; set; }
    
        public class Item
        {
            public int IdContaAPagar { get; set; }
            public int IdEmpresa { get; set; }
            public int IdCliente { get; set; }
            public string NomeDaEmpresa { get; set; }
            public string NomeDoCliente { get; set; }
            public string NomeDoFornecedor { get; set; }
            public string CnpjDoFornecedor { get; set; }
            public string NumeroDoPedido { get; set; }
            public string NumeroDocumento { get; set; }
            public string NumeroParcela { get; set; }
            public System.DateTime DataEmissao { get; set; }
            public System.DateTime DataVencimento { get; set; }
            /// <summary>
            /// Nullable, unlike the emission and due dates, so a title may have no last payment
            /// date.
            /// </summary>
            public System.DateTime? DataDoUltimoPagamento { get; set; }
            public decimal ValorPrincipal { get; set; }
            public decimal ValorPago { get; set; }
            public decimal ValorRecebido { get; set; }
            public decimal ValorFaturado { get; set; }
            public decimal ValorFaturamentoAutorizado { get; set; }
            public decimal ValorAguardandoAutorizacao { get; set; }
            public decimal ValorAguardandoEncaminhamento { get; set; }
            public decimal ValorRecebidoPorAdiantamento { get; set; }
            /// <summary>
            /// Both invoice totals are carried as given; no field here derives the net value from
            /// the gross one.
            /// </summary>
            public decimal ValorBrutoNotasFiscais { get; set; }
            public decimal ValorLiquidoNotasFiscais { get; set; }
        }
    }
}
