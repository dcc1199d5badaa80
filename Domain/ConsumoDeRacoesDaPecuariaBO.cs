/*
 * Holds a livestock feed consumption record: a reference date, a place, head counts per animal
 * category, and a list of Item lines. Each line holds a per-head consumption for every category, a
 * value, a stock item and a storage place. The constructor ties the lines to the header: when the
 * header raises a change for Id, every line's IdConsumoDeRacoes takes that Id. That setter then
 * raises its own change notification.
 */
namespace Domain
{
    public class ConsumoDeRacoesDaPecuariaBO : BasicBO
    {
        /// <summary>
        /// Only lines already in this list when Id changes get the new key. Lines added later keep
        /// whatever IdConsumoDeRacoes they were given.
        /// </summary>
        public System.Collections.Generic.List<Item> Itens { get; set; } = new System.Collections.Generic.List<Item>();
        public ConsumoDeRacoesDaPecuariaBO()
        {
            // the key given on insert goes to the items, whose entities take it through BOChanged
            PropertyChanged += (s, e) => { if (e.PropertyName == "Id") { Itens.ForEach(i => i.IdConsumoDeRacoes = Id); } };
        }
        public System.DateTime DataDeReferencia { get; set; }
        public int IdLocalDePecuaria { get; set; }
        public int NumeroDeBezerras { get; set; }
        public int NumeroDeBezerros { get; set; }
        public int NumeroDeBois { get; set; }
        public int NumeroDeNovilhas { get; set; }
        public int NumeroDeNovilhos { get; set; }
        public int NumeroDeTouros { get; set; }
        public int NumeroDeVacas { get; set; }

        public class Item : BasicBO
        {

            public decimal Valor { get; set; }
            public decimal ConsumoPorBezerra { get; set; }
            public decimal ConsumoPorBezerro { get; set; }
            public decimal ConsumoPorBoi { get; set; }
            public decimal ConsumoPorNovilha { get; set; }
            public decimal ConsumoPorNovilho { get; set; }
            public decimal ConsumoPorTouro { get; set; }
            public decimal ConsumoPorVaca { get; set; }
            private int idConsumoDeRacoes;
            public int IdConsumoDeRacoes { get => idConsumoDeRacoes; set { idConsumoDeRacoes = value; Notifica("IdConsumoDeRacoes"); } }
            public int IdItemDeEstoque { get; set; }
            public int IdLocalDeArmazenagem { get; set; }
        }
    }
}
