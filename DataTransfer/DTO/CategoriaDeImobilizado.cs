namespace DataTransfer.DTO
{
    public class CategoriaDeImobilizado
    {
    }
}
