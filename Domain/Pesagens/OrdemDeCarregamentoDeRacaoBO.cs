/*
 * Feed loading order for the granja in IdGranja. It is issued on a date by a user and may later be
 * embarked and delivered, each stage with its own nullable date and user. It also records driver,
 * plate and an optional weighing. Its Item lines each tie a stock item and quantity to an
 * order-item key and point back through IdOrdem.
 */
namespace Domain.Pesagens
{
    public class OrdemDeCarregamentoDeRacaoBO : Domain.BasicBO
    {
        public System.Collections.Generic.List<Domain.Pesagens.OrdemDeCarregamentoDeRacaoBO.Item> Itens { get; set; } = new System.Collections.Generic.List<Domain.Pesagens.OrdemDeCarregamentoDeRacaoBO.Item>();
        /// <summary>
        /// Only the emission date and user are non-nullable, so an order can exist before it is
        /// loaded or delivered.
        /// </summary>
        public System.DateTime? DataDeEmbarque { get; set; }
        public System.DateTime DataDeEmissao { get; set; }
        public System.DateTime? DataDeEntrega { get; set; }
        public int Id { get; set; }
        public int IdGranja { get; set; }
        public int? IdPesagem { get; set; }
        public int? IdUsuarioDeEmbarque { get; set; }
        public int IdUsuarioDeEmissao { get; set; }
        public int? IdUsuarioDeEntrega { get; set; }
        public string NomeDoMotorista { get; set; }
        public string PlacaDoVeiculo { get; set; }
        public byte[] TimeStamp { get; set; }

        public class Item : Domain.BasicBO
        {
            public int IdItemDeEstoque { get; set; }
            public int Id { get; set; }
            public int? IdBatelada { get; set; }
            public int IdItemDePedido { get; set; }
            public int IdOrdem { get; set; }
            public int? NumeroDaCaixa { get; set; }
            public string NumeroDoLacre { get; set; }
            public decimal Quantidade { get; set; }
        }
    
        /// <summary>
        /// Appends lines as given, recreating Itens when it was set to null.
        /// </summary>
        public void AdicionaItens(System.Collections.Generic.IEnumerable<Domain.Pesagens.OrdemDeCarregamentoDeRacaoBO.Item> itens)
        {
            (Itens ?? (Itens = new System.Collections.Generic.List<Domain.Pesagens.OrdemDeCarregamentoDeRacaoBO.Item>())).AddRange(itens);
        }
    }
}
