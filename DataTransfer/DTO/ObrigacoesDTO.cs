/*
 * Lists obligation definitions, each with a type, a periodicity, a day, a starting month and year,
 * a first-notice day count and independent flags.
 */
namespace DataTransfer.DTO
{
    public class ObrigacoesDTO
    {
        public System.Collections.Generic.List<Item> Itens { get; set; }


        public class Item
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            public string Tipo { get; set; }
            public string Periodicidade { get; set; }
            public int Dia { get; set; }
            public int MesInicial { get; set; }
            public int AnoInicial { get; set; }
            public int DiasPrimeiroAviso { get; set; }
            /// <summary>
            /// The four Is flags are separate booleans, and no combination of them is checked here.
            /// </summary>
            public bool IsAtiva { get; set; }
            public bool IsDiaUtil { get; set; }
            public bool IsPrazoPorCliente { get; set; }
            public bool IsRecorrente { get; set; }

        }
    }
}
