namespace DataTransfer.DTO
{
    public class BalancoDeOrdensDeServicosFrotasDTO
    {

        public class Item
        {
            public decimal ValorAguardandoAutorizacao { get; set; }
            public decimal ValorAguardandoEncaminhamento { get; set; }
            public decimal ValorCancelado { get; set; }
            public decimal ValorContasAPagar { get; set; }
            public decimal ValorFaturado { get; set; }
            public decimal ValorFaturamentoAutorizado { get; set; }
            public decimal ValorPago { get; set; }
            public decimal ValorRecebido { get; set; }
            public decimal ValorRecebidoPorAdiantamento { get; set; }
        }
    }
}
