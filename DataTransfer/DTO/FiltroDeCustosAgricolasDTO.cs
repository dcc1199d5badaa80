namespace DataTransfer.DTO
{
    public class FiltroDeCustosAgricolasDTO
    {
        public string CriterioDeApuracao { get; set; }
        public string CriterioDeCalculoDaProducao { get; set; }
        public int IdMoeda { get; set; }
        public bool IncluirContasSemMovimentacao { get; set; }
        public string Ordem { get; set; }
    }
}
