/*
 * Describes one data export made by a user at a date and time, with its type and summary. Its
 * content is split into items that point back through IdExportacao and carry a sequence number and
 * text data.
 */
namespace DataTransfer.DTO
{
    public class ExportacaoDeDadosDTO
    {
        public System.DateTime DataEHora { get; set; }
        public int Id { get; set; }
        public int IdUsuario { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.ExportacaoDeDadosDTO.Item> Itens { get; set; }
        public string NomeDoUsuario { get; set; }
        public string Sumario { get; set; }
        public string Tipo { get; set; }

        public class Item
        {
            public string Dados { get; set; }
            public int Id { get; set; }
            public int IdExportacao { get; set; }
            public int Sequencia { get; set; }
        }
    }
}
