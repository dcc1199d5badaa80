/*
 * Records an advance to a supplier against an advance account. It holds amount, remaining balance,
 * type, nature and date, and optional quantity, unit price and average cost. It can link to a
 * financial movement, stock item, storage location, rural property, agricultural year and business
 * unit. OrigemDaBaixa and IdOrigemDaBaixa name the record of the write-off.
 */
namespace Domain.Financeiro
{
    public class AdiantamentoAFornecedorBO : BasicBO
    {
        public decimal? CustoMedio { get; set; }
        /// <summary>
        /// DataEHora and Data are separate stored values, and this class keeps no link between
        /// them.
        /// </summary>
        public System.DateTime DataEHora { get; set; }
        public string Historico { get; set; }
        public int? IdAnoAgricola { get; set; }
        public int? IdContaCorrente { get; set; }
        public int? IdImovelRural { get; set; }
        public int? IdItemDeEstoque { get; set; }
        public int? IdLocalArmazenagem { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
        public int IdUsuario { get; set; }
        public string Natureza { get; set; }
        public string NumeroDocumento { get; set; }
        public decimal? PrecoUnitario { get; set; }
        public decimal? Quantidade { get; set; }
        /// <summary>
        /// Saldo is stored beside Valor and is not computed from it here.
        /// </summary>
        public decimal Saldo { get; set; }
        public decimal Valor { get; set; }
        public System.DateTime Data { get; set; }
        public int IdContaDeAdiantamento { get; set; }
        public int? IdMovimentacaoFinanceira { get; set; }
        public int? IdOrigemDaBaixa { get; set; }
        public string OrigemDaBaixa { get; set; }
        public string Tipo { get; set; }
    }
}
