/*
 * Shapes an income statement by business unit. Unidades lists the columns, and each Detalhe line
 * carries its values in Valores plus a total. Nothing here makes Valores match Unidades in length,
 * so whoever fills them must keep them aligned by index.
 */
namespace DataTransfer.DTO
{
    public class DemonstrativoDeResultadoPorUnidadeDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.DemonstrativoDeResultadoPorUnidadeDTO.Detalhe> Detalhes { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.DemonstrativoDeResultadoPorUnidadeDTO.Unidade> Unidades { get; set; }

        public class Detalhe
        {
            public int? CodigoConta { get; set; }
            public int Grau { get; set; }
            public int IdConta { get; set; }
            public string NomeConta { get; set; }
            public decimal[] Valores { get; set; }
            public decimal ValorTotal { get; set; }
        }

        public class Unidade
        {
            /// <summary>
            /// Unidade has no parameterless constructor, so every instance needs both an id and a
            /// name.
            /// </summary>
            public Unidade(int id, string nome)
            {
                Id = id;
                Nome = nome;
            }

            public int Id { get; set; }
            public string Nome { get; set; }
        }
    }
}
