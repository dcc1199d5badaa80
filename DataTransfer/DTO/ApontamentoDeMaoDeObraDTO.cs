/*
 * Records labour on one service order for a reference date. The header holds a target, a pay per
 * unit and a separate pay per unit above the target. Each item holds one employee's hours,
 * production and pay.
 */
namespace DataTransfer.DTO
{
    public class ApontamentoDeMaoDeObraDTO
    {
        public int Id { get; set; }
        public int IdOrdemDeServico { get; set; }
        public System.DateTime DataDeReferencia { get; set; }
        public decimal Meta { get; set; }
        public decimal RemuneracaoPorUnidade { get; set; }
        public decimal RemuneracaoPorUnidadeAcimaDaMeta { get; set; }
        public System.Collections.Generic.List<Item> Itens { get; set; }

        public class Item
        {
            public decimal HorasTrabalhadas { get; set; }
            public int Id { get; set; }
            /// <summary>
            /// Points back to the Id of the entry above.
            /// </summary>
            public int IdApontamento { get; set; }
            public int IdFuncionario { get; set; }
            public string NomeDoFuncionario { get; set; }
            public decimal Producao { get; set; }
            /// <summary>
            /// Held as given; nothing here works it out from Producao, Meta or the rates.
            /// </summary>
            public decimal Remuneracao { get; set; }
        }
    }
}
