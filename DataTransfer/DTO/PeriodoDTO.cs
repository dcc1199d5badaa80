namespace DataTransfer.DTO
{
    /// <summary>A period between two dates, both of them considered unless said otherwise.</summary>
    public class PeriodoDTO : BasicPeriodoDTO
    {
        public PeriodoDTO()
        {
        }

        public PeriodoDTO(System.DateTime dataInicial, System.DateTime dataFinal)
        {
            DataInicial = dataInicial;
            DataFinal = dataFinal;
            ConsiderarDataInicial = true;
            ConsiderarDataFinal = true;
        }

        public string Descricao => $"{DataInicial:dd/MM/yyyy} a {DataFinal:dd/MM/yyyy}";
    }
}
