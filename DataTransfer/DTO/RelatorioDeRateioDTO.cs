/*
 * Rows of an apportionment report, each naming a company, a cost centre and an account with its
 * debits and credits.
 */
namespace DataTransfer.DTO
{
    public class RelatorioDeRateioDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.RelatorioDeRateioDTO.Item> Itens { get; set; }

        /// <summary>
        /// Credits come in two columns, those from apportionment and all others, kept apart from
        /// debits; no balance is computed here.
        /// </summary>
        public class Item
        {
            public string ClassificacaoDaConta { get; set; }
            public int CodigoReduzidoDaConta { get; set; }
            public decimal CreditosDeRateio { get; set; }
            public decimal Debitos { get; set; }
            public int IdCentroDeCusto { get; set; }
            public int IdConta { get; set; }
            public int IdEmpresa { get; set; }
            public string NomeDaConta { get; set; }
            public string NomeDaEmpresa { get; set; }
            public string NomeDoCentroDeCusto { get; set; }
            public decimal OutrosCreditos { get; set; }
        }
    }
}
