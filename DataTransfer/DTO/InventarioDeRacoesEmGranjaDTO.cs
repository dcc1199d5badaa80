/*
 * Carries one month's feed inventory for a granja and a storage place. Ano and Mes pick the month,
 * and the two date properties are computed from them on each read. Itens holds one line per stock
 * item, each with its previous balance, inflows, other outflows, consumption, current balance and
 * two corn percentages.
 */
namespace DataTransfer.DTO
{
    public class InventarioDeRacoesEmGranjaDTO
    {
        public int Ano { get; set; }
        public int Id { get; set; }
        public int IdGranja { get; set; }
        public int IdLocalDeArmazenagem { get; set; }
        public string NomeDaGranja { get; set; }
        /// <summary>The month inventoried: from its first to its last day.</summary>
        public System.DateTime DataInicial => new System.DateTime(Ano, Mes, 1);
        /// <summary>
        /// Adding a month to the first day and going back one day gives the last day: February 2024
        /// gives 29 Feb 2024. If Ano or Mes is out of range, for example both left at zero,
        /// DataInicial throws ArgumentOutOfRangeException.
        /// </summary>
        public System.DateTime DataFinal => DataInicial.AddMonths(1).AddDays(-1);
        public System.Collections.Generic.List<DataTransfer.DTO.InventarioDeRacoesEmGranjaDTO.Item> Itens { get; set; }
        public int Mes { get; set; }

        public class Item
        {
            public int IdGrupoDeEstoque { get; set; }
            public int IdItemDeEstoque { get; set; }
            public int IdUnidadeDeMedida { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            public decimal SaldoAnterior { get; set; }
            public decimal Entradas { get; set; }
            public decimal OutrasSaidas { get; set; }
            public decimal Consumo { get; set; }
            public decimal SaldoAtual { get; set; }
            public decimal PercentagemMilhoSeco { get; set; }
            public decimal PercentagemMilhoUmido { get; set; }
        }
    }
}
