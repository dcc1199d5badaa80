namespace DataTransfer.DTO
{
    public class ConsumoDeRacoesDaPecuariaDTO
    {

        public class Item
        {
        }
    }
}
