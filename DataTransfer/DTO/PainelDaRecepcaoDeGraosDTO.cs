/*
 * Holds the grain reception panel as six boards, each made of lines with a load count, interval,
 * weight and share. Calcula on the panel calls Calcula on each board. Each board sums its lines
 * and sets every line's percentage of the board's weight.
 */
namespace DataTransfer.DTO
{
    public class PainelDaRecepcaoDeGraosDTO
    {
        public DataTransfer.DTO.PainelDaRecepcaoDeGraosDTO.Quadro QuadroPorCadpro { get; set; }
        public DataTransfer.DTO.PainelDaRecepcaoDeGraosDTO.Quadro QuadroPorData { get; set; }
        public DataTransfer.DTO.PainelDaRecepcaoDeGraosDTO.Quadro QuadroPorFazenda { get; set; }
        public DataTransfer.DTO.PainelDaRecepcaoDeGraosDTO.Quadro QuadroPorProdutor { get; set; }
        public DataTransfer.DTO.PainelDaRecepcaoDeGraosDTO.Quadro QuadroPorTalhao { get; set; }
        public DataTransfer.DTO.PainelDaRecepcaoDeGraosDTO.Quadro QuadroPorVeiculo { get; set; }

        /// <summary>Totals of each board and each line's share of the weight received.</summary>
        public void Calcula()
        {
            // ?. skips null boards, so a panel with only some boards filled still computes.
            foreach (var quadro in new[] { QuadroPorData, QuadroPorProdutor, QuadroPorFazenda, QuadroPorTalhao, QuadroPorVeiculo, QuadroPorCadpro })
                quadro?.Calcula();
        }

        public class Item
        {
            public string Descricao { get; set; }
            public int NumeroDeCargas { get; set; }
            /// <summary>Mean minutes between the loads (span from the first to the last entry over the number of loads).</summary>
            public int IntervaloEntreCargas { get; set; }
            public int Peso { get; set; }
            public decimal Percentual { get; set; }
        }

        public class Quadro
        {
            public System.Collections.Generic.List<DataTransfer.DTO.PainelDaRecepcaoDeGraosDTO.Item> Itens { get; set; }
            public int NumeroDeCargas { get; set; }
            public int Peso { get; set; }

            public void Calcula()
            {
                Itens = Itens ?? new System.Collections.Generic.List<Item>();
                // Both totals are int sums of the lines. An empty or null list gives 0 for each.
                NumeroDeCargas = System.Linq.Enumerable.Sum(Itens, i => i.NumeroDeCargas);
                Peso = System.Linq.Enumerable.Sum(Itens, i => i.Peso);
                // Example: lines weighing 1000 and 2000 give Peso 3000 and shares 33.33 and 66.67.
                // Three equal lines give 33.33 each, so the shares need not add up to exactly 100.
                // When Peso is 0, every line gets 0 instead of a division by zero.
                foreach (var item in Itens)
                    item.Percentual = Peso == 0 ? 0 : System.Math.Round(100m * item.Peso / Peso, 2);
            }
        }
    }
}
