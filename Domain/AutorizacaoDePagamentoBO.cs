/*
 * A payment authorization for a checking account and date, holding the payables it covers with
 * their amounts; a PropertyChanged for Id is copied onto every item's IdAutorizacao, which
 * notifies in turn.
 */
namespace Domain
{
    public class AutorizacaoDePagamentoBO : BasicBO
    {
        /// <summary>
        /// Only items present when Id changes receive it; later ones keep IdAutorizacao 0 until it
        /// is set.
        /// </summary>
        public System.Collections.Generic.List<Item> Itens { get; set; } = new System.Collections.Generic.List<Item>();
        public void AdicionaItens(System.Collections.Generic.IEnumerable<Item> itens) => Itens.AddRange(itens);
        public AutorizacaoDePagamentoBO()
        {
            // the key given on insert goes to the items, whose entities take it through BOChanged
            PropertyChanged += (s, e) => { if (e.PropertyName == "Id") { Itens.ForEach(i => i.IdAutorizacao = Id); } };
        }
        public System.DateTime DataDeReferencia { get; set; }
        public int IdContaCorrente { get; set; }
        public bool PagamentoAutorizado { get; set; }

        public class Item : BasicBO
        {
            private int idAutorizacao;
            public int IdAutorizacao { get => idAutorizacao; set { idAutorizacao = value; Notifica("IdAutorizacao"); } }
            public int IdContaAPagar { get; set; }
            public decimal ValorAutorizado { get; set; }
        }
    }
}
