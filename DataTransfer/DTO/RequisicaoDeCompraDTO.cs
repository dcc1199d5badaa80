/*
 * Carries a purchase requisition: its header, with company, cost center and user names, and its
 * lines, each with requested, ordered and approved quantities. Nothing here computes anything, so
 * every value and count is exactly what the code that fills it set.
 */
namespace DataTransfer.DTO
{
    public class RequisicaoDeCompraDTO
    {
        public System.DateTime Data { get; set; }
        public int Id { get; set; }
        public int? IdCentroDeCusto { get; set; }
        public int IdEmpresa { get; set; }
        public int IdUsuario { get; set; }
        public bool IsCompraEncerradaManualmente { get; set; }
        public string NomeDoSolicitante { get; set; }
        public int NumeroDeItens { get; set; }
        /// <summary>
        /// These three counts are stored apart from NumeroDeItens, and no code here checks that
        /// they add up to it.
        /// </summary>
        public int NumeroDeItensNaoPedidos { get; set; }
        public int NumeroDeItensParcialmentePedidos { get; set; }
        public int NumeroDeItensTotalmentePedidos { get; set; }
        public string SituacaoDaRequisicao { get; set; }
        /// <summary>
        /// Raw row-version bytes carried with the record; this class never changes them.
        /// </summary>
        public byte[] TimeStamp { get; set; }
        public string Titulo { get; set; }
        public string NomeDaEmpresa { get; set; }
        public string NomeDoCentroDeCusto { get; set; }
        public string NomeDoUsuario { get; set; }
        /// <summary>
        /// Has no initializer and no normalizing step, so it stays null until it is assigned.
        /// </summary>
        public System.Collections.Generic.List<Item> Itens { get; set; }

        public class Item
        {
            public int Id { get; set; }
            public int IdRequisicaoDeCompra { get; set; }
            public int? IdItemDeEstoque { get; set; }
            public int? IdItemDeImobilizado { get; set; }
            public int? IdUnidadeDeMedida { get; set; }
            public string NomeDoItem { get; set; }
            public string Referencia { get; set; }
            public string ReferenciaAlternativa { get; set; }
            public string Aplicacao { get; set; }
            public string Destino { get; set; }
            public string Prioridade { get; set; }
            public string Observacoes { get; set; }
            public decimal Quantidade { get; set; }
            /// <summary>
            /// Quantidade, QuantidadePedida and QuantidadeAprovada are independent decimals;
            /// nothing here keeps one within another.
            /// </summary>
            public decimal QuantidadePedida { get; set; }
            public decimal QuantidadeAprovada { get; set; }
        }
    }
}
