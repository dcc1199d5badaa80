namespace DataTransfer.DTO
{
    public class HistoricoDeLavouraDTO
    {
        public System.ComponentModel.BindingList<DataTransfer.DTO.HistoricoDeLavouraDTO.Detalhe> Detalhes { get; set; }
        public int IdLavoura { get; set; }
        public DataTransfer.DTO.PeriodoDTO PeriodoDePlantio { get; set; }
        public decimal ProdutividadeEfetiva { get; set; }

        public class Detalhe
        {
            public System.DateTime? Data { get; set; }
            public System.DateTime DataDaOperacao { get; set; }
            public string Descricao { get; set; }
            public int IdItemDeEstoque { get; set; }
            public bool IsGrupo { get; set; }
            public string Origem { get; set; }
        }
    }
}
