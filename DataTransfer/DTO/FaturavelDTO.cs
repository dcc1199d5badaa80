/*
 * Describes one billable charge: who is billed and who pays, the company, business unit, service
 * and revenue account, the source it came from, contract and document references, and the
 * quantity, unit price, adjustment and totals.
 */
namespace DataTransfer.DTO
{
    public class FaturavelDTO
    {
        public System.DateTime? DataDeCriacao { get; set; }
        public System.DateTime DataDeVencimento { get; set; }
        public string Descricao { get; set; }
        public int Id { get; set; }
        public int IdCliente { get; set; }
        public int IdContaDeReceita { get; set; }
        public int? IdContrato { get; set; }
        public int IdEmpresa { get; set; }
        /// <summary>
        /// Both links to a nota fiscal item and to a receipt item are nullable, so either may be
        /// unset.
        /// </summary>
        public int? IdItemDeNotaFiscal { get; set; }
        public int? IdItemDeRecibo { get; set; }
        public int IdOrigem { get; set; }
        public int IdSacado { get; set; }
        public int IdServico { get; set; }
        public int IdUnidadeDeNegocio { get; set; }
        public string NomeDaUnidade { get; set; }
        public string NomeDoCentroDeCustos { get; set; }
        public string NomeDoDepartamento { get; set; }
        public string NumeroDaDotacao { get; set; }
        public string NumeroDaNotaDeEmpenho { get; set; }
        public string NumeroDaNotaFiscal { get; set; }
        public int? NumeroDaOS { get; set; }
        public string NumeroDoContrato { get; set; }
        public string NumeroOuIdDoContrato { get; set; }
        public string Observacoes { get; set; }
        public string Origem { get; set; }
        public string PlacaOuIdentificacao { get; set; }
        public decimal Quantidade { get; set; }
        public decimal SaldoFaturamentoAntecipado { get; set; }
        public string Situacao { get; set; }
        public byte[] TimeStamp { get; set; }
        public string UnidadeDeMedida { get; set; }
        public decimal ValorAjuste { get; set; }
        /// <summary>
        /// The materials and services values are nullable, so unset differs from zero, unlike
        /// ValorTotal.
        /// </summary>
        public decimal? ValorMateriais { get; set; }
        public decimal? ValorServicos { get; set; }
        public decimal ValorTotal { get; set; }
        public decimal ValorUnitario { get; set; }
    }
}
