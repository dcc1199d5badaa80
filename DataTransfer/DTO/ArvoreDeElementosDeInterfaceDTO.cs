namespace DataTransfer.DTO
{
    public class ArvoreDeElementosDeInterfaceDTO
    {

        public class Elemento
        {
        }
    }
}
