/*
 * Shapes a monthly income statement: a description map, the companies as text, the month labels,
 * and account lines with twelve monthly columns and a total.
 */
namespace DataTransfer.DTO
{
    public class DemonstrativoDeResultadoIRPFDTO
    {
        public System.Collections.Generic.Dictionary<string, string> Descricoes { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.DemonstrativoDeResultadoIRPFDTO.Item> Detalhes { get; set; }
        public string Empresas { get; set; }
        public System.Collections.Generic.List<string> Meses { get; set; }

        public class Item
        {
            public int Grau { get; set; }
            public int IdConta { get; set; }
            public string Natureza { get; set; }
            public string NomeConta { get; set; }
            /// <summary>
            /// The twelve values are separate properties, not an array, so every line has exactly
            /// twelve slots however many labels Meses holds. ValorTotal is set on its own and is
            /// not computed from these values.
            /// </summary>
            public decimal Valor01 { get; set; }
            public decimal Valor02 { get; set; }
            public decimal Valor03 { get; set; }
            public decimal Valor04 { get; set; }
            public decimal Valor05 { get; set; }
            public decimal Valor06 { get; set; }
            public decimal Valor07 { get; set; }
            public decimal Valor08 { get; set; }
            public decimal Valor09 { get; set; }
            public decimal Valor10 { get; set; }
            public decimal Valor11 { get; set; }
            public decimal Valor12 { get; set; }
            public decimal ValorTotal { get; set; }
        }
    }
}
