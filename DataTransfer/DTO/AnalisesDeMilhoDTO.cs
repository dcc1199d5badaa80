/*
 * Lists corn sample analyses with the averages of three of their percentages. Normaliza sorts the
 * rows and then computes the averages from them, so it has to run before the Media fields are
 * read.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class AnalisesDeMilhoDTO
    {
        /// <summary>
        /// A reduced view of each analysis; see Item.
        /// </summary>
        public List<Item> Itens { get; set; }
        public decimal MediaUmidade { get; set; }
        public decimal MediaImpurezas { get; set; }
        public decimal MediaArdidosEAvariados { get; set; }

        /// <summary>Orders the samples by date and number and averages their moisture, impurities and damaged grains.</summary>
        public void Normaliza()
        {
            // A null list becomes empty. Samples taken at the same instant are ordered by sample
            // number, which is compared as text.
            Itens = (Itens ?? new List<Item>()).OrderBy(i => i.DataEHora).ThenBy(i => i.NumeroDaAmostra).ToList();
            // The Any check is needed because Average throws on an empty sequence, so an empty
            // report shows 0. Rounding is to two places: 13.456 and 14.001 average 13.7285, which
            // becomes 13.73. A midpoint rounds to the even digit, so 12.125 gives 12.12.
            MediaUmidade = Itens.Any() ? decimal.Round(Itens.Average(i => i.PercentualUmidade), 2) : 0;
            MediaImpurezas = Itens.Any() ? decimal.Round(Itens.Average(i => i.PercentualImpurezas), 2) : 0;
            MediaArdidosEAvariados = Itens.Any() ? decimal.Round(Itens.Average(i => i.PercentualArdidosEAvariados), 2) : 0;
        }

        /// <summary>
        /// Drops Tipo, the three weights, the weevil-damaged percentage and the observations that
        /// AnaliseDeMilhoDTO carries.
        /// </summary>
        public class Item
        {
            public int Id { get; set; }
            public int IdEmpresa { get; set; }
            public string NumeroDaAmostra { get; set; }
            public System.DateTime DataEHora { get; set; }
            public string PlacaDoVeiculo { get; set; }
            public string NumeroNotaFiscal { get; set; }
            public decimal PercentualUmidade { get; set; }
            public decimal PercentualImpurezas { get; set; }
            public decimal PercentualQuebrados { get; set; }
            public decimal PercentualArdidosEAvariados { get; set; }
            public decimal PercentualGraosBons { get; set; }
        }
    }
}
