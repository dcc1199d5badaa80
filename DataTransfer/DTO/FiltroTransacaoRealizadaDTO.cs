namespace DataTransfer.DTO
{
    public class FiltroTransacaoRealizadaDTO
    {
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }
        public bool HasDataFinal { get; set; }
        public bool HasDataInicial { get; set; }
        public string NomeUsuario { get; set; }
        public string Tela { get; set; }
        public string Transacao { get; set; }
    }
}
