/*
 * Models one payroll entry for a company, cost center and agricultural year, optionally tied to
 * one employee and property. It has five child lists: supplier payment commitments, ledger items,
 * taxes, deductions and earnings. Taxes, deductions and earnings point to a payroll event through
 * IdEvento, while items and commitments point to a ledger account directly. Every list starts
 * empty, and each Adiciona method appends to its list, first assigning a new one if it was set to
 * null.
 */
namespace Domain.Financeiro
{
    public class FolhaDePagamentoBO : Domain.BasicBO
    {
        /// <summary>
        /// Each child's IdFolha points back to this payroll, and this class never assigns it.
        /// </summary>
        public System.Collections.Generic.List<Domain.Financeiro.FolhaDePagamentoBO.Compromisso> Compromissos { get; set; } = new System.Collections.Generic.List<Domain.Financeiro.FolhaDePagamentoBO.Compromisso>();
        public System.Collections.Generic.List<Domain.Financeiro.FolhaDePagamentoBO.Item> Itens { get; set; } = new System.Collections.Generic.List<Domain.Financeiro.FolhaDePagamentoBO.Item>();
        public System.Collections.Generic.List<Domain.Financeiro.FolhaDePagamentoBO.Tributo> Tributos { get; set; } = new System.Collections.Generic.List<Domain.Financeiro.FolhaDePagamentoBO.Tributo>();
        public System.Collections.Generic.List<Domain.Financeiro.FolhaDePagamentoBO.Desconto> Descontos { get; set; } = new System.Collections.Generic.List<Domain.Financeiro.FolhaDePagamentoBO.Desconto>();
        public System.Collections.Generic.List<Domain.Financeiro.FolhaDePagamentoBO.Provento> Proventos { get; set; } = new System.Collections.Generic.List<Domain.Financeiro.FolhaDePagamentoBO.Provento>();
        public string Categoria { get; set; }
        /// <summary>
        /// A stored flag that is not recomputed from Proventos.
        /// </summary>
        public bool ContemProventos { get; set; }
        public System.DateTime DataDeLancamento { get; set; }
        public System.DateTime DataDeReferencia { get; set; }
        public string Historico { get; set; }
        public int Id { get; set; }
        public int IdAnoAgricola { get; set; }
        public int IdCentroDeCusto { get; set; }
        public int IdEmpresa { get; set; }
        public int? IdFuncionario { get; set; }
        public int? IdImovel { get; set; }
        public bool IsConferida { get; set; }
        public string MatriculaCEI { get; set; }
        public byte[] TimeStamp { get; set; }
        /// <summary>
        /// Stored as given; nothing here sums the child values into it.
        /// </summary>
        public decimal ValorTotalLiquido { get; set; }

        /// <summary>
        /// IdContaAPagar and Vencimento are nullable, so a commitment can exist with no linked
        /// payable and no due date.
        /// </summary>
        public class Compromisso : Domain.BasicBO
        {
            public int Id { get; set; }
            public int? IdContaAPagar { get; set; }
            public int IdContaContabil { get; set; }
            public int IdFolha { get; set; }
            public int IdFornecedor { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal Valor { get; set; }
            public System.DateTime? Vencimento { get; set; }
        }

        public class Desconto : Domain.BasicBO
        {
            public int Id { get; set; }
            public int IdEvento { get; set; }
            public int IdFolha { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal Valor { get; set; }
        }

        /// <summary>
        /// A ledger line with account, value and Natureza. Nothing here checks that the items
        /// balance.
        /// </summary>
        public class Item : Domain.BasicBO
        {
            public int Id { get; set; }
            public int IdContaContabil { get; set; }
            public int IdFolha { get; set; }
            public string Natureza { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal Valor { get; set; }
        }

        public class Provento : Domain.BasicBO
        {
            public int Id { get; set; }
            public int IdEvento { get; set; }
            public int IdFolha { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal Valor { get; set; }
        }

        /// <summary>
        /// Tributo, Desconto and Provento have identical members, so only the list a child sits in
        /// tells them apart.
        /// </summary>
        public class Tributo : Domain.BasicBO
        {
            public int Id { get; set; }
            public int IdEvento { get; set; }
            public int IdFolha { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal Valor { get; set; }
        }
    
        /// <summary>
        /// Appends in the given order. An empty sequence changes nothing, and a null argument makes
        /// AddRange throw.
        /// </summary>
        public void AdicionaCompromissos(System.Collections.Generic.IEnumerable<Domain.Financeiro.FolhaDePagamentoBO.Compromisso> itens)
        {
            (Compromissos ?? (Compromissos = new System.Collections.Generic.List<Domain.Financeiro.FolhaDePagamentoBO.Compromisso>())).AddRange(itens);
        }
    
        public void AdicionaItens(System.Collections.Generic.IEnumerable<Domain.Financeiro.FolhaDePagamentoBO.Item> itens)
        {
            (Itens ?? (Itens = new System.Collections.Generic.List<Domain.Financeiro.FolhaDePagamentoBO.Item>())).AddRange(itens);
        }
    
        public void AdicionaTributos(System.Collections.Generic.IEnumerable<Domain.Financeiro.FolhaDePagamentoBO.Tributo> itens)
        {
            (Tributos ?? (Tributos = new System.Collections.Generic.List<Domain.Financeiro.FolhaDePagamentoBO.Tributo>())).AddRange(itens);
        }
    
        public void AdicionaDescontos(System.Collections.Generic.IEnumerable<Domain.Financeiro.FolhaDePagamentoBO.Desconto> itens)
        {
            (Descontos ?? (Descontos = new System.Collections.Generic.List<Domain.Financeiro.FolhaDePagamentoBO.Desconto>())).AddRange(itens);
        }
    
        /// <summary>
        /// Adding earnings changes neither ContemProventos nor ValorTotalLiquido.
        /// </summary>
        public void AdicionaProventos(System.Collections.Generic.IEnumerable<Domain.Financeiro.FolhaDePagamentoBO.Provento> itens)
        {
            (Proventos ?? (Proventos = new System.Collections.Generic.List<Domain.Financeiro.FolhaDePagamentoBO.Provento>())).AddRange(itens);
        }
    }
}
