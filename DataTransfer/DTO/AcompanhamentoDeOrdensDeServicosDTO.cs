namespace DataTransfer.DTO
{
    public class AcompanhamentoDeOrdensDeServicosDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.AcompanhamentoDeOrdensDeServicosDTO.Ordem> Ordens { get; set; }
        public string UnidadeDeArea { get; set; }

        public class Ordem
        {
            public decimal AreaTotal { get; set; }
            public string Condicao { get; set; }
            public string DescricaoDaSituacao { get; set; }
            public bool IsCollapsed { get; set; }
            public bool IsGroupSummary { get; set; }
            public bool IsSummary { get; set; }
            public int QuantidadeDeLavouras { get; set; }
            public string Situacao { get; set; }
        }
    }
}
