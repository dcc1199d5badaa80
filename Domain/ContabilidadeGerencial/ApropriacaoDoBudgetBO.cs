/*
 * Holds a budget apportionment of a value from some origin, split into Item lines. Each line gives
 * an account, a percentage and a value. IncluiItem appends a line without checking that the lines
 * add up to the whole value.
 */
namespace Domain.ContabilidadeGerencial
{
    public class ApropriacaoDoBudgetBO
    {
        public void IncluiItem(Item item) => Itens.Add(item);
        public System.Collections.Generic.List<Item> Itens { get; set; } = new System.Collections.Generic.List<Item>();
        public string Descricao { get; set; }
        public int IdOrigem { get; set; }
        public string Origem { get; set; }
        public decimal Valor { get; set; }

        public class Item : BasicBO
        {
            public int IdApropriacao { get; set; }
            public int IdConta { get; set; }
            public decimal Percentagem { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
