namespace DataTransfer.DTO
{
    public class FiltroDoRazaoRegimeDeCaixaDTO
    {
        public bool ConsiderarDataFinal { get; set; }
        public bool ConsiderarDataInicial { get; set; }
        public int IdContaContabil { get; set; }
    }
}
