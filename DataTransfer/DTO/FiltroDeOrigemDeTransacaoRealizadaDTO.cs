namespace DataTransfer.DTO
{
    /// <summary>The records (IdsOrigens) of one screen (Tela) whose transactions are listed.</summary>
    public class FiltroDeOrigemDeTransacaoRealizadaDTO
    {
        public string Tela { get; set; }
        public System.Collections.Generic.List<int> IdsOrigens { get; set; }
    }
}
