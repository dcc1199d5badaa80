/*
 * Holds the grain classification of a load, with one item per variable reading. The constructor
 * listens for a change of the inherited Id and copies the new value into each item's
 * IdClassificacao. Each item then raises its own notification, so the parent key reaches the items
 * once it is known. Only items already in Itens when the Id changes receive it.
 */
namespace Domain.Graos
{
    public class ClassificacaoDeProdutoBO : BasicBO
    {
        /// <summary>
        /// The handler reads this property each time it fires, so a list assigned later is the one
        /// that gets updated.
        /// </summary>
        public System.Collections.Generic.List<Item> Itens { get; set; } = new System.Collections.Generic.List<Item>();
        /// <summary>
        /// Appends the items without touching their IdClassificacao. Items added after the Id
        /// change keep whatever value they were given.
        /// </summary>
        public void AdicionaItens(System.Collections.Generic.IEnumerable<Item> itens) => Itens.AddRange(itens);
        public ClassificacaoDeProdutoBO()
        {
            // the key given on insert goes to the items, whose entities take it through BOChanged
            PropertyChanged += (s, e) => { if (e.PropertyName == "Id") { Itens.ForEach(i => i.IdClassificacao = Id); } };
        }
        public System.DateTime DataEHora { get; set; }
        public bool DeclarouSojaIntacta { get; set; }
        public int IdCultura { get; set; }
        public int? IdFazenda { get; set; }
        public int? IdFornecedor { get; set; }
        public int? IdPesagem { get; set; }
        public int IdTabela { get; set; }
        public string NumeroTesteSojaIntacta { get; set; }
        public string PlacaDoVeiculo { get; set; }
        /// <summary>
        /// Nullable at the classification level, while each item's QuantidadeBase is a plain int
        /// that defaults to 0.
        /// </summary>
        public int? QuantidadeBase { get; set; }
        public bool TesteSojaIntactaPositivo { get; set; }
        public string Tipo { get; set; }

        public class Item : BasicBO
        {
            private int idClassificacao;
            /// <summary>
            /// Calls Notifica on every set, even when the value is unchanged. The property name is
            /// passed as a literal, so it must be kept in step if the property is renamed.
            /// </summary>
            public int IdClassificacao { get => idClassificacao; set { idClassificacao = value; Notifica("IdClassificacao"); } }
            public int IdVariavel { get; set; }
            public bool IsDescontoFixado { get; set; }
            public decimal Leitura { get; set; }
            public decimal PercentagemDesconto { get; set; }
            public int QuantidadeBase { get; set; }
            public int QuantidadeDesconto { get; set; }
        }
    }
}
