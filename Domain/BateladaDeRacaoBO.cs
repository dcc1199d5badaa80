/*
 * A feed batch for a stock item, with the quantity to produce and the quantity produced, holding
 * two child lists: ingredients with quantity and average cost, and destinations pointing at order
 * items. When the batch raises PropertyChanged for Id, the constructor's handler copies the new Id
 * onto every ingredient and every destination, and their IdBatelada setters notify in turn.
 */
namespace Domain
{
    public class BateladaDeRacaoBO : BasicBO
    {
        /// <summary>
        /// Starts empty; AdicionaIngredientes and the Id handler both assume it stays non-null, and
        /// items added after the Id change keep IdBatelada 0.
        /// </summary>
        public System.Collections.Generic.List<Ingrediente> Ingredientes { get; set; } = new System.Collections.Generic.List<Ingrediente>();
        public void AdicionaIngredientes(System.Collections.Generic.IEnumerable<Ingrediente> itens) => Ingredientes.AddRange(itens);
        public System.Collections.Generic.List<Destino> Destinos { get; set; } = new System.Collections.Generic.List<Destino>();
        public void AdicionaDestinos(System.Collections.Generic.IEnumerable<Destino> itens) => Destinos.AddRange(itens);
        public BateladaDeRacaoBO()
        {
            // the key given on insert goes to the items, whose entities take it through BOChanged
            PropertyChanged += (s, e) => { if (e.PropertyName == "Id") { Ingredientes.ForEach(i => i.IdBatelada = Id); Destinos.ForEach(i => i.IdBatelada = Id); } };
        }
        /// <summary>
        /// Nullable, so a batch can have no production date.
        /// </summary>
        public System.DateTime? DataDeProducao { get; set; }
        public int IdItemDeEstoque { get; set; }
        public bool IsAvulsa { get; set; }
        public int NumeroDaBatelada { get; set; }
        public string Observacoes { get; set; }
        public decimal QuantidadeAProduzir { get; set; }
        public decimal QuantidadeProduzida { get; set; }

        /// <summary>
        /// Assigns part of the batch to one order item; IdItemDePedido names the item and
        /// Quantidade the share.
        /// </summary>
        public class Destino : BasicBO
        {
            private int idBatelada;
            public int IdBatelada { get => idBatelada; set { idBatelada = value; Notifica("IdBatelada"); } }
            public int IdItemDePedido { get; set; }
            public decimal Quantidade { get; set; }
        }

        public class Ingrediente : BasicBO
        {
            public decimal CustoMedio { get; set; }
            private int idBatelada;
            public int IdBatelada { get => idBatelada; set { idBatelada = value; Notifica("IdBatelada"); } }
            public int IdProduto { get; set; }
            public decimal Quantidade { get; set; }
        }
    }
}
