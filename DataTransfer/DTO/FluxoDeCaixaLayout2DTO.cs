/*
 * Holds a cash-flow report as a list of dated columns and rows of Item. Each Item carries one
 * decimal array in Valores and may nest child Items in its own dictionary, keyed by integer.
 * Ingressos, Desembolsos and Saldo are separate Item references kept beside the flat Itens binding
 * list. No code here computes or checks any value.
 */
namespace DataTransfer.DTO
{
    public class FluxoDeCaixaLayout2DTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.FluxoDeCaixaLayout2DTO.Coluna> Colunas { get; set; }
        public System.DateTime DataFinal { get; set; }
        public DataTransfer.DTO.FluxoDeCaixaLayout2DTO.Item Desembolsos { get; set; }
        public DataTransfer.DTO.FluxoDeCaixaLayout2DTO.Item Ingressos { get; set; }
        public System.ComponentModel.BindingList<DataTransfer.DTO.FluxoDeCaixaLayout2DTO.Item> Itens { get; set; }
        /// <summary>
        /// Stored apart from Colunas, and nothing here keeps it equal to Colunas.Count or to the
        /// length of any Valores array.
        /// </summary>
        public int NumeroDeColunas { get; set; }
        public DataTransfer.DTO.FluxoDeCaixaLayout2DTO.Item Saldo { get; set; }

        public class Coluna
        {
            /// <summary>
            /// Nullable while DataInicial is not, so a column can have a start without an end.
            /// </summary>
            public System.DateTime? DataFinal { get; set; }
            public System.DateTime DataInicial { get; set; }
            public string Descricao { get; set; }
        }

        public class Item
        {
            public string Descricao { get; set; }
            public int IdContaContabil { get; set; }
            public System.Collections.Generic.Dictionary<int, DataTransfer.DTO.FluxoDeCaixaLayout2DTO.Item> Itens { get; set; }
            public int Nivel { get; set; }
            public decimal[] Valores { get; set; }
        }
    }
}
