/*
 * Holds a cash-generation report as rows of accounts, each with a level, a decimal array and a
 * stored total, plus the business units listed beside them.
 */
namespace DataTransfer.DTO
{
    public class GeracaoDeCaixaDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.GeracaoDeCaixaDTO.Item> Itens { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.GeracaoDeCaixaDTO.UnidadeDeNegocio> UnidadesDeNegocios { get; set; }

        public class Item
        {
            public int Grau { get; set; }
            public int IdConta { get; set; }
            public string NomeConta { get; set; }
            /// <summary>
            /// Nothing here ties the length of Valores to the number of units or sums it into
            /// ValorTotal.
            /// </summary>
            public decimal[] Valores { get; set; }
            public decimal ValorTotal { get; set; }
        }

        public class UnidadeDeNegocio
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }
    }
}
