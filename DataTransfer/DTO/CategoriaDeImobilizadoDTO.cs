namespace DataTransfer.DTO
{
    public class CategoriaDeImobilizadoDTO
    {
    }
}
