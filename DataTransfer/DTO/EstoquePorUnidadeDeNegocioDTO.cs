/*
 * Shapes a stock report as a tree: business units hold groups, groups hold storage places, and
 * places hold items by lot. Each item has initial, entry, exit and final quantities and values.
 * Each level above the items exposes its children twice, once as a dictionary keyed by int and
 * once as a list. No collection is created here, so every one is null until the code filling the
 * report sets it.
 */
namespace DataTransfer.DTO
{
    public class EstoquePorUnidadeDeNegocioDTO
    {
        /// <summary>
        /// The dictionary and the list are separate objects and nothing here keeps them in step, so
        /// code that adds a unit to one must also add it to the other.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, DataTransfer.DTO.EstoquePorUnidadeDeNegocioDTO.Unidade> UnidadesDic { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.EstoquePorUnidadeDeNegocioDTO.Unidade> Unidades { get; set; }

        public class Grupo
        {
            public int Id { get; set; }
            public System.Collections.Generic.Dictionary<int, DataTransfer.DTO.EstoquePorUnidadeDeNegocioDTO.Local> LocaisDic { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.EstoquePorUnidadeDeNegocioDTO.Local> Locais { get; set; }
            public string Nome { get; set; }
        }

        public class Item
        {
            public int Id { get; set; }
            public int IdLocal { get; set; }
            public string Nome { get; set; }
            public string NumeroDoLote { get; set; }
            public decimal QuantidadeEntradas { get; set; }
            public decimal QuantidadeFinal { get; set; }
            public decimal QuantidadeInicial { get; set; }
            public decimal QuantidadeSaidas { get; set; }
            public decimal ValorEntradas { get; set; }
            public decimal ValorFinal { get; set; }
            public decimal ValorInicial { get; set; }
            public decimal ValorSaidas { get; set; }
        }

        public class Local
        {
            public int Id { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.EstoquePorUnidadeDeNegocioDTO.Item> Itens { get; set; }
            public string Nome { get; set; }
        }

        public class Unidade
        {
            public System.Collections.Generic.Dictionary<int, DataTransfer.DTO.EstoquePorUnidadeDeNegocioDTO.Grupo> GruposDic { get; set; }
            public int Id { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.EstoquePorUnidadeDeNegocioDTO.Grupo> Grupos { get; set; }
            public string Nome { get; set; }
        }
    }
}
