/*
 * Carries one service invoice with its items, revenue lines, taxes and reimbursements as plain
 * data. Every total is stored as given and nothing here derives one value from another. The
 * collections have no initial value, so each stays null until it is assigned.
 */
namespace DataTransfer.DTO
{
    public class NotaFiscalDeServicosDTO
    {
        public int Id { get; set; }
        public byte[] TimeStamp { get; set; }
        public int IdEmpresa { get; set; }
        public int IdCliente { get; set; }
        public string NomeDoCliente { get; set; }
        public string EmailDoCliente { get; set; }
        public string Serie { get; set; }
        public int NumeroDaNota { get; set; }
        public System.DateTime DataDeEmissao { get; set; }
        public System.DateTime? DataDeVencimento { get; set; }
        public System.DateTime? DataDoCancelamento { get; set; }
        public int? NumeroDoRPS { get; set; }
        public int? IdLoteDeRPS { get; set; }
        public string DiscriminacaoDosServicos { get; set; }
        /// <summary>
        /// These three totals are independent fields; nothing here keeps ValorTotalLiquido equal to
        /// ValorTotalBruto less ValorImpostosRetidos.
        /// </summary>
        public decimal ValorTotalBruto { get; set; }
        public decimal ValorImpostosRetidos { get; set; }
        public decimal ValorTotalLiquido { get; set; }
        /// <summary>
        /// Null until assigned, so code that walks Itens, Receitas, Impostos or Reembolsos must
        /// check for null first.
        /// </summary>
        public System.ComponentModel.BindingList<Item> Itens { get; set; }
        public System.ComponentModel.BindingList<Receita> Receitas { get; set; }
        public System.ComponentModel.BindingList<Imposto> Impostos { get; set; }
        /// <summary>
        /// Unlike the other three collections this is a plain list, so it raises no change events.
        /// </summary>
        public System.Collections.Generic.List<Reembolso> Reembolsos { get; set; }

        /// <summary>
        /// Keeps, for one tax on the invoice, both the amount due and the amount withheld, with a
        /// separate base, percentage and minimum for the withholding; none of these values are
        /// computed here.
        /// </summary>
        public class Imposto
        {
            public decimal Aliquota { get; set; }
            public decimal AliquotaFormacaoDePreco { get; set; }
            public decimal BaseDeCalculoDaRetencao { get; set; }
            public decimal BaseDeCalculoDoImposto { get; set; }
            public int Id { get; set; }
            public int IdImposto { get; set; }
            public int IdNota { get; set; }
            public string NomeDoImposto { get; set; }
            public decimal ValorMinimoRetencao { get; set; }
            public decimal PercentagemRetencao { get; set; }
            public byte[] TimeStamp { get; set; }
            public string TipoDeNota { get; set; }
            public decimal ValorDevido { get; set; }
            public decimal ValorFormacaoDePreco { get; set; }
            public decimal ValorRetido { get; set; }
        }

        public class Item
        {
            public int Id { get; set; }
            public int IdNota { get; set; }
            public int? IdServico { get; set; }
            public string Descricao { get; set; }
            public decimal Quantidade { get; set; }
            public string UnidadeDeMedida { get; set; }
            public decimal ValorUnitario { get; set; }
            public decimal Valor { get; set; }
            public int? IdContrato { get; set; }
        }

        public class Receita
        {
            public int Id { get; set; }
            public int IdNota { get; set; }
            public int IdContaContabil { get; set; }
            public int? IdUnidadeDeNegocio { get; set; }
            public int? IdContrato { get; set; }
            public decimal Valor { get; set; }
        }

        public class Reembolso
        {
            public string Descricao { get; set; }
            public int Id { get; set; }
            public int IdNota { get; set; }
            public decimal ValorDoDesconto { get; set; }
            public decimal ValorDoReembolso { get; set; }
            public decimal ValorLiquido { get; set; }
        }
    }
}
