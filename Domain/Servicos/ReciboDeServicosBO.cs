/*
 * Service receipt for a client and company, with issue and due dates, notes and a discount. Its
 * Item lines each credit an account and business unit with a value and point back through
 * IdRecibo.
 */
namespace Domain.Servicos
{
    public class ReciboDeServicosBO : Domain.BasicBO
    {
        public System.Collections.Generic.List<Domain.Servicos.ReciboDeServicosBO.Item> Itens { get; set; } = new System.Collections.Generic.List<Domain.Servicos.ReciboDeServicosBO.Item>();
        public System.DateTime DataDeEmissao { get; set; }
        public System.DateTime DataDeVencimento { get; set; }
        public int Id { get; set; }
        public int IdCliente { get; set; }
        public int IdEmpresa { get; set; }
        public string Observacoes { get; set; }
        public byte[] TimeStamp { get; set; }
        /// <summary>
        /// A single discount on the whole receipt, not spread over the items here.
        /// </summary>
        public decimal ValorDoDesconto { get; set; }

        public class Item : Domain.BasicBO
        {
            public string Descricao { get; set; }
            public int Id { get; set; }
            public int IdContaCredito { get; set; }
            public int IdRecibo { get; set; }
            public int IdUnidadeDeNegocio { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal Valor { get; set; }
        }
    
        /// <summary>
        /// Appends items as given, recreating Itens when it was set to null.
        /// </summary>
        public void AdicionaItens(System.Collections.Generic.IEnumerable<Domain.Servicos.ReciboDeServicosBO.Item> itens)
        {
            (Itens ?? (Itens = new System.Collections.Generic.List<Domain.Servicos.ReciboDeServicosBO.Item>())).AddRange(itens);
        }
    }
}
