namespace DataTransfer.DTO
{
    public class AreaDePlantioPorTalhaoDTO
    {
        public int IdAnoAgricola { get; set; }
        public int IdFazenda { get; set; }

        public class Talhao
        {
        }
    }
}
