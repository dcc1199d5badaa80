namespace DataTransfer.DTO
{
    public class OperacoesAgricolasSinteticasDTO
    {

        public class Item
        {
        }
    }
}
