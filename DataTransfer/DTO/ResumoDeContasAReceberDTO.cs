/*
 * Summarizes receivables per class over a span of days, keeping forecasts, titles and their
 * combined amount as separate values.
 */
namespace DataTransfer.DTO
{
    public class ResumoDeContasAReceberDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.ResumoDeContasAReceberDTO.Item> Itens { get; set; }

        public class Item
        {
            public decimal Previsoes { get; set; }
            public decimal Titulos { get; set; }
            /// <summary>
            /// A stored value; it is not computed from Previsoes and Titulos here.
            /// </summary>
            public decimal PrevisoesETitulos { get; set; }

            public int? DiasFinal { get; set; }
            public int? DiasInicial { get; set; }
            public int IdClasse { get; set; }
            public string NomeDaClasse { get; set; }
        }
    }
}
