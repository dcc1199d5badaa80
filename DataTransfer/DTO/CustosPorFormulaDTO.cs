/*
 * Carries feed production costs by formula. The farm, ingredient and product lists serve as
 * lookups. Itens holds each production with its farm, product and production date, and each item's
 * Subitens break it into the ingredients used, with quantity and total cost.
 */
namespace DataTransfer.DTO
{
    public class CustosPorFormulaDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.CustosPorFormulaDTO.Granja> Granjas { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.CustosPorFormulaDTO.ItemDeEstoque> Ingredientes { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.CustosPorFormulaDTO.Item> Itens { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.CustosPorFormulaDTO.ItemDeEstoque> Produtos { get; set; }

        public class Granja
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class Item
        {
            /// <summary>
            /// The cost year and month are stored apart from DataDeProducao, so an item can be
            /// charged to a factory-cost month other than the one in which it was produced.
            /// </summary>
            public int AnoDoCustoFabril { get; set; }
            public System.DateTime DataDeProducao { get; set; }
            public int IdGranja { get; set; }
            public int IdItemDeEstoque { get; set; }
            public int MesDoCustoFabril { get; set; }
            public string NomeDaGranja { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.CustosPorFormulaDTO.Subitem> Subitens { get; set; }
        }

        public class ItemDeEstoque
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class Subitem
        {
            public decimal CustoTotal { get; set; }
            public int IdItemDeEstoque { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            public decimal QuantidadeUtilizada { get; set; }
        }
    }
}
