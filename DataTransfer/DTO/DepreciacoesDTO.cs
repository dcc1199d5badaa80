/*
 * Lists the depreciation movements of fixed-asset items. Itens starts as an empty list, so it is
 * null only if set to null.
 */
namespace DataTransfer.DTO
{
    public class DepreciacoesDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.DepreciacoesDTO.Item> Itens { get; set; } = new System.Collections.Generic.List<DataTransfer.DTO.DepreciacoesDTO.Item>();

        public class Item
        {
            public int IdItem { get; set; }
            public int IdEmpresa { get; set; }
            public string Codigo { get; set; }
            public string Descricao { get; set; }
            public System.DateTime DataDeAquisicao { get; set; }
            public decimal ValorDeAquisicao { get; set; }
            public int? VidaUtil { get; set; }
            public System.DateTime DataDoMovimento { get; set; }
            public decimal ValorContabilizado { get; set; }
            public decimal ValorContabilizadoAcumulado { get; set; }
            /// <summary>
            /// Computed on each read. For example, an item acquired at 10000 with 2500 booked to
            /// date gives 7500. VidaUtil and ValorContabilizado play no part in it.
            /// </summary>
            public decimal ValorResidual => ValorDeAquisicao - ValorContabilizadoAcumulado;
        }
    }
}
