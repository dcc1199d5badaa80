/*
 * Records one data import run: who ran it and when, for which optional business unit and of which
 * type, with a summary, the imported items and the errors found.
 */
namespace DataTransfer.DTO
{
    public class ImportacaoDeDadosDTO
    {
        /// <summary>
        /// DataDaTransacao and DataEHora are two separate values, and nothing here derives one from
        /// the other.
        /// </summary>
        public System.DateTime DataDaTransacao { get; set; }
        public System.DateTime DataEHora { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.ImportacaoDeDadosDTO.Erro> Erros { get; set; }
        public int Id { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
        public int IdUsuario { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.ImportacaoDeDadosDTO.Item> Itens { get; set; }
        public string NomeDoUsuario { get; set; }
        public string Sumario { get; set; }
        public string Tipo { get; set; }

        public class Erro
        {
            public string DescricaoDoErro { get; set; }
            public int Id { get; set; }
            public int IdImportacao { get; set; }
            public int Sequencia { get; set; }
            /// <summary>
            /// Nullable, unlike Sequencia, so an error row need not carry an item sequence.
            /// </summary>
            public int? SequenciaDoItem { get; set; }
        }

        public class Item
        {
            /// <summary>
            /// Keeps the content of the imported item as a single string.
            /// </summary>
            public string Dados { get; set; }
            public int Id { get; set; }
            public int IdImportacao { get; set; }
            public int Sequencia { get; set; }
        }
    }
}
