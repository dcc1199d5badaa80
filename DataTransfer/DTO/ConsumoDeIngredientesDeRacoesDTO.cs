/*
 * A report of ingredients used to make feeds, one row per ingredient of a production batch. Each
 * row holds the order, the farm, the product and the ingredient with their units. It also holds
 * the quantities ordered, produced and assigned, and the ingredient quantity used. Normaliza must
 * run before the report is sent, so the list is never null and the names carry no leading or
 * trailing whitespace.
 */
namespace DataTransfer.DTO
{
    public class ConsumoDeIngredientesDeRacoesDTO
    {
        public System.Collections.Generic.List<Item> Itens { get; set; }

        /// <summary>Leaves the report ready to send: the list never null, names without surrounding blanks.</summary>
        public void Normaliza()
        {
            // A null list becomes empty, so the loop and any caller can always enumerate.
            Itens = Itens ?? new System.Collections.Generic.List<Item>();
            foreach (var item in Itens)
            {
                // A null name stays null; Trim strips only whitespace at both ends, leaving inner
                // spaces.
                item.NomeDoIngrediente = item.NomeDoIngrediente?.Trim();
                item.NomeDoProduto = item.NomeDoProduto?.Trim();
                item.NomeDaGranja = item.NomeDaGranja?.Trim();
            }
        }

        public class Item
        {
            /// <summary>
            /// Each abbreviation goes with its quantity: the ingredient's with the quantity used,
            /// the product's with the quantities ordered, produced and assigned.
            /// </summary>
            public string AbreviaturaDaUnidadeDoIngrediente { get; set; }
            public string AbreviaturaDaUnidadeDoProduto { get; set; }
            public System.DateTime DataAtualizacao { get; set; }
            public System.DateTime DataDeEmissaoDoPedido { get; set; }
            public System.DateTime DataDeProducao { get; set; }
            public int IdGranja { get; set; }
            public int IdIngrediente { get; set; }
            public int IdProduto { get; set; }
            public string NomeDaGranja { get; set; }
            public string NomeDoIngrediente { get; set; }
            public string NomeDoProduto { get; set; }
            public int NumeroDaBatelada { get; set; }
            public int NumeroDoPedido { get; set; }
            /// <summary>
            /// Decimal, while the product quantities are whole numbers.
            /// </summary>
            public decimal QuantidadeDeIngredienteUtilizada { get; set; }
            public int QuantidadeDestinada { get; set; }
            public int QuantidadePedida { get; set; }
            public int QuantidadeProduzida { get; set; }
        }
    }
}
