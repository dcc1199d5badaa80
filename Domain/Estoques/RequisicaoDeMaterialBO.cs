/*
 * Models a material requisition: a header with issue date, storage location, agricultural year,
 * optional approver and cost center, and status, plus two child lists for requested items and
 * linked service orders. Both lists start empty. The Adiciona methods append to them, first
 * assigning a new list if the property was set to null. Each child has an IdRequisicaoDeMaterial
 * pointing back to its parent, and this class never fills it in.
 */
namespace Domain.Estoques
{
    public class RequisicaoDeMaterialBO : Domain.BasicBO
    {
        /// <summary>
        /// Initialized so a new requisition can be filled without null checks. The setter still
        /// accepts null, which AdicionaOrdens and AdicionaItens handle.
        /// </summary>
        public System.Collections.Generic.List<Domain.Estoques.RequisicaoDeMaterialBO.Ordem> Ordens { get; set; } = new System.Collections.Generic.List<Domain.Estoques.RequisicaoDeMaterialBO.Ordem>();
        public System.Collections.Generic.List<Domain.Estoques.RequisicaoDeMaterialBO.Item> Itens { get; set; } = new System.Collections.Generic.List<Domain.Estoques.RequisicaoDeMaterialBO.Item>();
        public System.DateTime DataDeEmissao { get; set; }
        public int Id { get; set; }
        public int IdAnoAgricola { get; set; }
        public int? IdAprovador { get; set; }
        public int? IdCentroDeCusto { get; set; }
        public int IdLocalDeArmazenagem { get; set; }
        public string NomeRequisitante { get; set; }
        public string Observacao { get; set; }
        public string Origem { get; set; }
        public string Situacao { get; set; }
        public byte[] TimeStamp { get; set; }

        public class Item : Domain.BasicBO
        {
            public string Destino { get; set; }
            public string Especialidade { get; set; }
            public int Id { get; set; }
            public int? IdContaDebito { get; set; }
            public int IdItemDeEstoque { get; set; }
            public int? IdItemDeImobilizado { get; set; }
            public int IdRequisicaoDeMaterial { get; set; }
            public int IdUnidadeDeMedida { get; set; }
            public decimal LeituraHorimetro { get; set; }
            public string NumeroDoLote { get; set; }
            public decimal Quantidade { get; set; }
            public byte[] TimeStamp { get; set; }
        }

        public class Ordem : Domain.BasicBO
        {
            public int Id { get; set; }
            public int IdOrdemDeServico { get; set; }
            public int IdRequisicaoDeMaterial { get; set; }
            public byte[] TimeStamp { get; set; }
        }
    
        /// <summary>
        /// Appends the orders in the given order. If Ordens is null, a new list is assigned first
        /// so the appended orders end up in the property. An empty sequence leaves the list as it
        /// was, and a null argument makes AddRange throw.
        /// </summary>
        public void AdicionaOrdens(System.Collections.Generic.IEnumerable<Domain.Estoques.RequisicaoDeMaterialBO.Ordem> itens)
        {
            (Ordens ?? (Ordens = new System.Collections.Generic.List<Domain.Estoques.RequisicaoDeMaterialBO.Ordem>())).AddRange(itens);
        }
    
        /// <summary>
        /// Works like AdicionaOrdens but on Itens. No duplicate check is made, so appending the
        /// same item twice lists it twice.
        /// </summary>
        public void AdicionaItens(System.Collections.Generic.IEnumerable<Domain.Estoques.RequisicaoDeMaterialBO.Item> itens)
        {
            (Itens ?? (Itens = new System.Collections.Generic.List<Domain.Estoques.RequisicaoDeMaterialBO.Item>())).AddRange(itens);
        }
    }
}
