/*
 * Holds a production report by type. Tipos lists the stock items that act as types, each with a
 * Sequencia number. Each Item is one plot in one agricultural year and farm, with its production
 * figures held in an int array.
 */
namespace DataTransfer.DTO
{
    public class ProducaoPorTipoDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.ProducaoPorTipoDTO.Item> Itens { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.ProducaoPorTipoDTO.Tipo> Tipos { get; set; }

        public class Item
        {
            public string AnoFormatado { get; set; }
            public string CodigoDoTalhao { get; set; }
            public int IdAnoAgricola { get; set; }
            public int IdFazenda { get; set; }
            public int IdLavoura { get; set; }
            public int IdTalhao { get; set; }
            /// <summary>
            /// Nullable, so a plot row may carry no variety Id.
            /// </summary>
            public int? IdVariedade { get; set; }
            public string NomeDaFazenda { get; set; }
            public string NomeDaVariedade { get; set; }
            public string NomeDoTalhao { get; set; }
            public int[] Producoes { get; set; }
        }

        public class Tipo
        {
            public int IdItemDeEstoque { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            public int Sequencia { get; set; }
        }
    }
}
