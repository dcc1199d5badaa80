/*
 * The billing queue holds rows of billable charges with their company, client, payer, source,
 * contract and invoice data, plus the billing requirements that go with them. Rows carry names
 * next to ids, so the queue can be shown without further lookups. Both lists are null until set.
 */
namespace DataTransfer.DTO
{
    public class FilaDeFaturamentoDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.FilaDeFaturamentoDTO.Item> Itens { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.RequisitosParaFaturamentoDTO> RequisitosParaFaturamento { get; set; }

        public class Item
        {
            public int Id { get; set; }
            public byte[] TimeStamp { get; set; }
            public int IdEmpresa { get; set; }
            public string NomeDaEmpresa { get; set; }
            public int IdCliente { get; set; }
            public string NomeDoCliente { get; set; }
            public string NomeDoSacado { get; set; }
            public string Origem { get; set; }
            public int IdOrigem { get; set; }
            public int? NumeroDaOS { get; set; }
            /// <summary>
            /// These nullable numbers are null where the row has no service order, measurement or
            /// quote.
            /// </summary>
            public int? Medicao { get; set; }
            public int? NumeroDoOrcamento { get; set; }
            public string NumeroDoContrato { get; set; }
            public string NumeroOuIdDoContrato { get; set; }
            public string Descricao { get; set; }
            public decimal Quantidade { get; set; }
            public string UnidadeDeMedida { get; set; }
            public decimal ValorUnitario { get; set; }
            public decimal ValorTotal { get; set; }
            public decimal? ValorMateriais { get; set; }
            public decimal? ValorServicos { get; set; }
            public decimal ValorAjuste { get; set; }
            public decimal SaldoFaturamentoAntecipado { get; set; }
            public System.DateTime? DataDeCriacao { get; set; }
            public System.DateTime DataDeVencimento { get; set; }
            public string Situacao { get; set; }
            public int? IdItemDeNotaFiscal { get; set; }
            public string NumeroDaNotaFiscal { get; set; }
            /// <summary>
            /// Holds the numbers of the cancelled invoices as one text value, not as a list.
            /// </summary>
            public string NumerosNFsCanceladas { get; set; }
            public int? NumeroDaNotaFiscalDeEntrada { get; set; }
            public string CnpjDoFornecedor { get; set; }
            public string NomeDoFornecedor { get; set; }
            public string NumeroDaNotaDeEmpenho { get; set; }
            public string NumeroDaDotacao { get; set; }
            public string NomeDoDepartamento { get; set; }
            public string NomeDaUnidade { get; set; }
            public string NomeDoCentroDeCustos { get; set; }
            public string PlacaOuIdentificacao { get; set; }
            public string Observacoes { get; set; }
            public string NumeroNFPecas { get; set; }
            public string NumeroNFServicos { get; set; }
            /// <summary>
            /// The Possui flags only say whether the row has an authorization, a PDF or XML
            /// invoice, observations or an RSE; the files themselves are not held in this DTO.
            /// </summary>
            public bool PossuiAutorizacao { get; set; }
            public bool PossuiNFPdf { get; set; }
            public bool PossuiNFXml { get; set; }
            public bool PossuiObservacoes { get; set; }
            public bool PossuiRSE { get; set; }
            /// <summary>
            /// The parts and services note values stand apart from ValorTotal, and nothing here
            /// checks that they add up.
            /// </summary>
            public decimal ValorNFPecas { get; set; }
            public decimal ValorNFServicos { get; set; }
            public decimal ValorRetencoes { get; set; }
        }
    }
}
