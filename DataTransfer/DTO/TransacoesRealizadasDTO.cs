namespace DataTransfer.DTO
{
    public class TransacoesRealizadasDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.TransacaoDTO> Transacoes { get; set; }
    }
}
