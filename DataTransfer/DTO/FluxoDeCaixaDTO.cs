namespace DataTransfer.DTO
{
    public class FluxoDeCaixaDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.FluxoDeCaixaDTO.ColunaDTO> Colunas { get; set; }
        public System.ComponentModel.BindingList<DataTransfer.DTO.FluxoDeCaixaDTO.ItemDeFluxoDeCaixaDTO> Itens { get; set; }
        public int NumeroDeColunas { get; set; }

        public class ColunaDTO
        {
            public System.DateTime DataInicial { get; set; }
            /// <summary>The column's last day; none for a daily column.</summary>
            public System.DateTime? DataFinal { get; set; }
            public string Descricao { get; set; }
        }

        public class ItemDeFluxoDeCaixaDTO
        {
            public string Descricao { get; set; }
            public int Id { get; set; }
            /// <summary>The key of the record the line shows (a movimentação, conta a pagar/receber, faturável or ordem de compra).</summary>
            public int IdOrigem { get; set; }
            public bool IsCollapsed { get; set; }
            public bool IsSummary { get; set; }
            public int Key { get; set; }
            public int Nivel { get; set; }
            public int ParentKey { get; set; }
            public string Tipo { get; set; }
            public decimal?[] Valores { get; set; }
        }
    }
}
