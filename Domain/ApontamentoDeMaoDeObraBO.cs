/*
 * A labor record for a service order and date, with a goal and two pay rates, holding one item per
 * worker; when the record raises PropertyChanged for Id, the constructor's handler copies that Id
 * onto each item, whose setter then raises its own change notice.
 */
namespace Domain
{
    public class ApontamentoDeMaoDeObraBO : BasicBO
    {
        /// <summary>
        /// Only items already in the list when Id changes receive it; items added later keep
        /// IdApontamento 0 until set by hand.
        /// </summary>
        public System.Collections.Generic.List<Item> Itens { get; set; } = new System.Collections.Generic.List<Item>();
        public void AdicionaItens(System.Collections.Generic.IEnumerable<Item> itens) => Itens.AddRange(itens);
        public ApontamentoDeMaoDeObraBO()
        {
            // the key given on insert goes to the items, whose entities take it through BOChanged
            PropertyChanged += (s, e) => { if (e.PropertyName == "Id") { Itens.ForEach(i => i.IdApontamento = Id); } };
        }
        public System.DateTime DataDeReferencia { get; set; }
        public int IdOrdemDeServico { get; set; }
        public decimal Meta { get; set; }
        public decimal RemuneracaoPorUnidade { get; set; }
        public decimal RemuneracaoPorUnidadeAcimaDaMeta { get; set; }

        public class Item : BasicBO
        {
            public decimal HorasTrabalhadas { get; set; }
            private int idApontamento;
            /// <summary>
            /// Calls Notifica on every set, unlike the plain auto-properties around it, so the
            /// copied key is seen as a change.
            /// </summary>
            public int IdApontamento { get => idApontamento; set { idApontamento = value; Notifica("IdApontamento"); } }
            public int IdFuncionario { get; set; }
            public decimal Producao { get; set; }
            public decimal Remuneracao { get; set; }
        }
    }
}
