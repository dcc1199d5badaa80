/*
 * Holds a purchase requisition: header fields such as date, requester, title and status, plus a
 * list of nested Item records. Each Item names the requested item, its quantity, priority,
 * destination and references. AdicionaItens appends a batch of items, recreating the list if it
 * was set to null.
 */
namespace Domain.Compras
{
    public class RequisicaoDeCompraBO : Domain.BasicBO
    {
        /// <summary>
        /// Empty on construction. It can be replaced or nulled through the setter, and
        /// AdicionaItens handles the null case.
        /// </summary>
        public System.Collections.Generic.List<Domain.Compras.RequisicaoDeCompraBO.Item> Itens { get; set; } = new System.Collections.Generic.List<Domain.Compras.RequisicaoDeCompraBO.Item>();
        public System.DateTime Data { get; set; }
        public int Id { get; set; }
        public int? IdCentroDeCusto { get; set; }
        public int IdEmpresa { get; set; }
        public int IdUsuario { get; set; }
        public bool IsCompraEncerradaManualmente { get; set; }
        public string NomeDoSolicitante { get; set; }
        public string SituacaoDaRequisicao { get; set; }
        public byte[] TimeStamp { get; set; }
        public string Titulo { get; set; }

        public class Item : Domain.BasicBO
        {
            public string Aplicacao { get; set; }
            public string Destino { get; set; }
            public int Id { get; set; }
            public int? IdItemDeEstoque { get; set; }
            public int? IdItemDeImobilizado { get; set; }
            public int IdRequisicaoDeCompra { get; set; }
            public int? IdUnidadeDeMedida { get; set; }
            public string NomeDoItem { get; set; }
            public string Observacoes { get; set; }
            public string Prioridade { get; set; }
            public decimal Quantidade { get; set; }
            public string Referencia { get; set; }
            public string ReferenciaAlternativa { get; set; }
            public byte[] TimeStamp { get; set; }
        }
    
        /// <summary>
        /// Adds itens to the end of Itens without checking IdRequisicaoDeCompra or duplicates. A
        /// null itens throws from AddRange.
        /// </summary>
        public void AdicionaItens(System.Collections.Generic.IEnumerable<Domain.Compras.RequisicaoDeCompraBO.Item> itens)
        {
            (Itens ?? (Itens = new System.Collections.Generic.List<Domain.Compras.RequisicaoDeCompraBO.Item>())).AddRange(itens);
        }
    }
}
