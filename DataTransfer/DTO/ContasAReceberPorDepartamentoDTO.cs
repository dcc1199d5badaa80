namespace DataTransfer.DTO
{
    public class ContasAReceberPorDepartamentoDTO
    {

        public class Item
        {
        }
    }
}
