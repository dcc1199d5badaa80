/*
 * Describes an authorization to pay a set of payables from one company's current account on a
 * reference date. Each Item names one payable with its supplier, due date and authorized amount.
 * An Item may carry the supplier's bank account in ContaFavorecida. PagamentoAutorizado flags
 * whether the payment was authorized. The classes hold data only and compute nothing.
 */
namespace DataTransfer.DTO
{
    public class AutorizacaoDePagamentoDTO
    {
        public System.DateTime DataDeReferencia { get; set; }
        public string DescricaoDaContaCorrente { get; set; }
        public int Id { get; set; }
        public int IdContaCorrente { get; set; }
        public int IdEmpresa { get; set; }
        public bool PagamentoAutorizado { get; set; }
        public byte[] TimeStamp { get; set; }
        /// <summary>
        /// No default list is created, so Itens is null until it is set.
        /// </summary>
        public System.Collections.Generic.List<Item> Itens { get; set; }

        public class Item
        {
            public int Id { get; set; }
            public int IdAutorizacao { get; set; }
            public int IdContaAPagar { get; set; }
            public int IdFornecedor { get; set; }
            public string NomeDoFornecedor { get; set; }
            public string NumeroDocumento { get; set; }
            public System.DateTime DataVencimento { get; set; }
            public decimal ValorAutorizado { get; set; }
            public ContaFavorecida ContaFavorecida { get; set; }
        }

        /// <summary>The bank account of the supplier that the payment goes to.</summary>
        public class ContaFavorecida
        {
            public int IdAutorizacao { get; set; }
            public int IdFornecedor { get; set; }
            public int IdConta { get; set; }
            public int IdBanco { get; set; }
            public string CodigoAgencia { get; set; }
            public string Numero { get; set; }
            public string TipoDeConta { get; set; }
            public string NomeDoFavorecido { get; set; }
        }
    }
}
