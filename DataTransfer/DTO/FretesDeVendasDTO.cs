/*
 * Lists sales-invoice freight rows. Each row carries the invoice, customer, carrier, vehicle,
 * weight and freight amounts, with names already resolved, so no lookup tables are needed.
 */
namespace DataTransfer.DTO
{
    public class FretesDeVendasDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.FretesDeVendasDTO.Item> Itens { get; set; }

        public class Item
        {
            public int Id { get; set; }
            public int IdEmpresa { get; set; }
            public int IdNota { get; set; }
            public string NumeroDaNota { get; set; }
            public string NomeDoCliente { get; set; }
            public System.DateTime DataDeEmissao { get; set; }
            /// <summary>
            /// DataDeFechamento is optional, while DataDeEmissao always has a value.
            /// </summary>
            public System.DateTime? DataDeFechamento { get; set; }
            public int? Numero { get; set; }
            public string Serie { get; set; }
            /// <summary>
            /// IdTransportadora is nullable and sits beside a separate NomeDaTransportadora string.
            /// </summary>
            public int? IdTransportadora { get; set; }
            public string NomeDaTransportadora { get; set; }
            public string PlacaDoVeiculo { get; set; }
            public int PesoLiquido { get; set; }
            /// <summary>
            /// ValorTotalBruto, ValorDesconto and ValorTotalLiquido are stored as given, and
            /// nothing here derives one from another or from PesoLiquido times ValorPorTonelada.
            /// </summary>
            public decimal ValorPorTonelada { get; set; }
            public decimal ValorTotalBruto { get; set; }
            public decimal ValorDesconto { get; set; }
            public decimal ValorTotalLiquido { get; set; }
            public string NomeDaContaContabil { get; set; }
            public string NomeDoCentroDeCustos { get; set; }
            public string NomesDosLocaisDeArmazenagem { get; set; }
        }
    }
}
