/*
 * Carries one invoice: the client and company, optional links to crop year, rural property,
 * business unit and default invoice, the billed items, the discounts and the duplicatas, plus the
 * gross, discount, freight and net totals. Items, discounts and duplicatas are BindingLists, so
 * views bound to them are told when rows are added or removed. No total is computed here, and
 * every value is whatever the code filling the invoice set.
 */
namespace DataTransfer.DTO
{
    public class FaturaDTO
    {
        public int Id { get; set; }
        public decimal BaseDeCalculoDosDescontos { get; set; }
        public System.DateTime DataDeEmissao { get; set; }
        /// <summary>
        /// Null until set, and the child rows point back to the invoice through IdFatura.
        /// </summary>
        public System.ComponentModel.BindingList<DataTransfer.DTO.FaturaDTO.Desconto> Descontos { get; set; }
        public System.ComponentModel.BindingList<DataTransfer.DTO.FaturaDTO.Duplicata> Duplicatas { get; set; }
        public int? IdAnoAgricola { get; set; }
        public int IdCliente { get; set; }
        public int IdEmpresa { get; set; }
        /// <summary>
        /// The nullable ids mark optional links, while the non-nullable ids read zero when unset.
        /// </summary>
        public int? IdFaturaPadrao { get; set; }
        public int? IdImovelRural { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
        public System.ComponentModel.BindingList<DataTransfer.DTO.FaturaDTO.Item> Itens { get; set; }
        public string Observacoes { get; set; }
        public byte[] TimeStamp { get; set; }
        public string TipoDeFatura { get; set; }
        public decimal ValorDescontoCalculado { get; set; }
        public decimal ValorDescontoComercial { get; set; }
        public decimal ValorDoFrete { get; set; }
        public decimal ValorLiquidoDosItens { get; set; }
        public decimal ValorTotalBruto { get; set; }
        public decimal ValorTotalLiquido { get; set; }
        /// <summary>How the service contracts billed in the invoice are charged (distinct).</summary>
        public System.Collections.Generic.List<string> FormasDeCobranca { get; set; }

        public class Desconto
        {
            public int Id { get; set; }
            public int IdContaContabil { get; set; }
            public int IdFatura { get; set; }
            public string NomeDoDesconto { get; set; }
            public decimal Percentagem { get; set; }
            public decimal Valor { get; set; }
        }

        public class Duplicata
        {
            /// <summary>
            /// Unlike the other child rows, a duplicata has no Id of its own here; it is told apart
            /// only by its invoice, document number and installment number.
            /// </summary>
            public int IdFatura { get; set; }
            public decimal Valor { get; set; }
            public string NFEntrada { get; set; }
            public int? IdUnidadeDeNegocio { get; set; }
            public System.DateTime DataVencimento { get; set; }
            public string NumeroDocumento { get; set; }
            public string NumeroParcela { get; set; }
        }

        public class Item
        {
            public string CodigoDeVerificacaoDaNotaFiscal { get; set; }
            public string Especificacao { get; set; }
            public int Id { get; set; }
            public int? IdContrato { get; set; }
            public int IdFatura { get; set; }
            /// <summary>
            /// IdOrigem is read together with TipoDeOrigem, which names the kind of record the id
            /// belongs to.
            /// </summary>
            public int IdOrigem { get; set; }
            public int NumeroDaNotaFiscal { get; set; }
            public decimal PrecoUnitario { get; set; }
            public decimal Quantidade { get; set; }
            public string TipoDeOrigem { get; set; }
            public string UnidadeDeMedida { get; set; }
            public decimal ValorAcrescimosEDescontos { get; set; }
            public decimal ValorBruto { get; set; }
            public decimal ValorDaBaseDeCalculoDasRetencoes { get; set; }
            public decimal ValorLiquido { get; set; }
        }
    }
}
