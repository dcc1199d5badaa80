namespace DataTransfer.DTO
{
    public class AdiantamentosDeClientesDTO
    {

        public class Item
        {
            public int SaldoFluxoDeCaixa { get; set; }
        }
    }
}
