namespace DataTransfer.DTO
{
    public class FiltroDeFaturaveisDTO
    {
        public bool ConsiderarAguardandoAutorizacao { get; set; }
        public bool ConsiderarAguardandoEncaminhamento { get; set; }
        public bool ConsiderarCancelado { get; set; }
        public bool ConsiderarCompensado { get; set; }
        public bool ConsiderarFaturado { get; set; }
        public bool ConsiderarFaturamentoAutorizado { get; set; }
        public bool ConsiderarQualquerSituacao { get; set; }
        public bool ConsiderarRecebidoPorAdiantamento { get; set; }
    }
}
