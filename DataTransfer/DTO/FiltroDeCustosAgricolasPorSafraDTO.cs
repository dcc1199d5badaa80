namespace DataTransfer.DTO
{
    public class FiltroDeCustosAgricolasPorSafraDTO
    {
    }
}
