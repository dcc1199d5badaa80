/*
 * Models an invoice with three child lists (Duplicatas, Descontos, Itens) plus header totals.
 * Unlike ConfirmacaoDeEntregaBO and ContratoDeVendaDeGraosBO, it registers no change handler, and
 * its children's IdFatura properties are plain auto-properties, so nothing in this class copies
 * the invoice's Id into them. The Adiciona methods recreate a list that was set to null before
 * appending. All totals are stored as given rather than derived.
 */
namespace Domain.Vendas
{
    public class FaturaBO : Domain.BasicBO
    {
        public System.Collections.Generic.List<Domain.Vendas.FaturaBO.Duplicata> Duplicatas { get; set; } = new System.Collections.Generic.List<Domain.Vendas.FaturaBO.Duplicata>();
        public System.Collections.Generic.List<Domain.Vendas.FaturaBO.Desconto> Descontos { get; set; } = new System.Collections.Generic.List<Domain.Vendas.FaturaBO.Desconto>();
        public System.Collections.Generic.List<Domain.Vendas.FaturaBO.Item> Itens { get; set; } = new System.Collections.Generic.List<Domain.Vendas.FaturaBO.Item>();
        /// <summary>
        /// BaseDeCalculoDosDescontos is stored alongside the Desconto entries' Percentagem and
        /// Valor, and nothing here applies one to the other.
        /// </summary>
        public decimal BaseDeCalculoDosDescontos { get; set; }
        public System.DateTime DataDeEmissao { get; set; }
        /// <summary>The date the supply was agreed (filled by FaturaRepository.ConsultaFaturasPelosIds).</summary>
        public System.DateTime? DataFornecimento { get; set; }
        /// <summary>
        /// This Id is a plain auto-property declared here, and setting it calls no Notifica.
        /// </summary>
        public int Id { get; set; }
        public int? IdAnoAgricola { get; set; }
        public int IdCliente { get; set; }
        public int IdEmpresa { get; set; }
        public int? IdFaturaPadrao { get; set; }
        public int? IdImovelRural { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
        public string Observacoes { get; set; }
        public byte[] TimeStamp { get; set; }
        public string TipoDeFatura { get; set; }
        /// <summary>
        /// The Valor* amounts are independent stored decimals. For example, ValorTotalLiquido is
        /// not computed from ValorTotalBruto minus the discounts anywhere in this class.
        /// </summary>
        public decimal ValorDescontoCalculado { get; set; }
        public decimal ValorDescontoComercial { get; set; }
        public decimal ValorDevolucoes { get; set; }
        public decimal ValorDoFrete { get; set; }
        public decimal ValorLiquidoDosItens { get; set; }
        public decimal ValorTotalBruto { get; set; }
        public decimal ValorTotalLiquido { get; set; }

        public class Desconto : Domain.BasicBO
        {
            public int Id { get; set; }
            public int IdContaContabil { get; set; }
            public int IdFatura { get; set; }
            public string NomeDoDesconto { get; set; }
            public decimal Percentagem { get; set; }
            public decimal Valor { get; set; }
        }

        public class Duplicata : Domain.BasicBO
        {
            public string Observacoes { get; set; }
            public decimal ValorPrincipal { get; set; }
            public string NFEntrada { get; set; }
            public int? IdUnidadeDeNegocio { get; set; }
            public System.DateTime DataVencimento { get; set; }
            public string NumeroParcela { get; set; }
            public int IdContaAReceber { get; set; }
            public string NumeroDocumento { get; set; }
            public decimal ValorDosAcrescimosAReceber { get; set; }
            public decimal ValorDosDescontosAAplicar { get; set; }
            public int IdFatura { get; set; }
        }

        /// <summary>
        /// Links to an optional contract through IdContrato, and to a source record through the
        /// IdOrigem and TipoDeOrigem pair.
        /// </summary>
        public class Item : Domain.BasicBO
        {
            public string Especificacao { get; set; }
            public int Id { get; set; }
            public int? IdContrato { get; set; }
            public int IdFatura { get; set; }
            public int IdOrigem { get; set; }
            public decimal PrecoUnitario { get; set; }
            public decimal Quantidade { get; set; }
            public string TipoDeOrigem { get; set; }
            public string UnidadeDeMedida { get; set; }
            public decimal ValorAcrescimosEDescontos { get; set; }
            public decimal ValorBruto { get; set; }
            public decimal ValorDaBaseDeCalculoDasRetencoes { get; set; }
            public decimal ValorLiquido { get; set; }
        }
    
        /// <summary>
        /// If Descontos was set to null, the ?? assignment installs a new list first, so the call
        /// never fails on a null list. A null itens still throws ArgumentNullException from
        /// AddRange, and duplicates are appended as they are.
        /// </summary>
        public void AdicionaDescontos(System.Collections.Generic.IEnumerable<Domain.Vendas.FaturaBO.Desconto> itens)
        {
            (Descontos ?? (Descontos = new System.Collections.Generic.List<Domain.Vendas.FaturaBO.Desconto>())).AddRange(itens);
        }
    
        /// <summary>
        /// This uses the same pattern, so an empty itens leaves the list unchanged but still
        /// replaces a null Itens with an empty list.
        /// </summary>
        public void AdicionaItens(System.Collections.Generic.IEnumerable<Domain.Vendas.FaturaBO.Item> itens)
        {
            (Itens ?? (Itens = new System.Collections.Generic.List<Domain.Vendas.FaturaBO.Item>())).AddRange(itens);
        }
    
        public void AdicionaDuplicatas(System.Collections.Generic.IEnumerable<Domain.Vendas.FaturaBO.Duplicata> itens)
        {
            (Duplicatas ?? (Duplicatas = new System.Collections.Generic.List<Domain.Vendas.FaturaBO.Duplicata>())).AddRange(itens);
        }
    }
}
