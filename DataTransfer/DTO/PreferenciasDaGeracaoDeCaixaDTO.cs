namespace DataTransfer.DTO
{
    public class PreferenciasDaGeracaoDeCaixaDTO
    {
        public string Ordem { get; set; }
    }
}
