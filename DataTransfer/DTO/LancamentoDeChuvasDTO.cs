/*
 * Holds one day's rainfall readings for a farm, with one Item per rain gauge.
 */
namespace DataTransfer.DTO
{
    public class LancamentoDeChuvasDTO
    {
        public string NomeDaFazenda { get; set; }
        public System.DateTime Data { get; set; }
        public int IdFazenda { get; set; }
        /// <summary>
        /// Starts as an empty list, so callers can add readings without a null check.
        /// </summary>
        public System.Collections.Generic.List<Item> Itens { get; set; } = new System.Collections.Generic.List<Item>();

        public class Item
        {
            public int Id { get; set; }
            public byte[] TimeStamp { get; set; }
            public int IdPluviometro { get; set; }
            public string NomeDoPluviometro { get; set; }
            /// <summary>
            /// Nullable, so a gauge with no reading stays apart from a reading of zero.
            /// </summary>
            public int? Valor { get; set; }
        }
    }
}
