/*
 * Monthly feed inventory of one granja at a storage location for a year, month and agricultural
 * year. Its Item lines hold a value and a consumption for each stock item.
 */
namespace Domain.Racoes
{
    public class InventarioDeRacoesEmGranjaBO : Domain.BasicBO
    {
        public System.Collections.Generic.List<Domain.Racoes.InventarioDeRacoesEmGranjaBO.Item> Itens { get; set; } = new System.Collections.Generic.List<Domain.Racoes.InventarioDeRacoesEmGranjaBO.Item>();
        public int Ano { get; set; }
        public int Id { get; set; }
        public int IdAnoAgricola { get; set; }
        public int IdGranja { get; set; }
        public int IdLocalDeArmazenagem { get; set; }
        public int Mes { get; set; }
        public byte[] TimeStamp { get; set; }

        /// <summary>
        /// Item, unlike its parent, does not derive from BasicBO.
        /// </summary>
        public class Item
        {
            public decimal Valor { get; set; }
            public decimal Consumo { get; set; }
            public byte[] TimeStamp { get; set; }
            public int IdItemDeEstoque { get; set; }
            public int Id { get; set; }
            public int IdInventario { get; set; }
        }
    
        /// <summary>
        /// Appends as given, recreating Itens when it was set to null; lines for the same stock
        /// item are not merged.
        /// </summary>
        public void AdicionaItens(System.Collections.Generic.IEnumerable<Domain.Racoes.InventarioDeRacoesEmGranjaBO.Item> itens)
        {
            (Itens ?? (Itens = new System.Collections.Generic.List<Domain.Racoes.InventarioDeRacoesEmGranjaBO.Item>())).AddRange(itens);
        }
    }
}
