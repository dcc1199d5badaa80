namespace DataTransfer.DTO
{
    public class FiltroDoBalancoDeOrdensDeServicosFrotasDTO
    {
        public bool IsFiltrarClientes { get; set; }
        public bool IsFiltrarDataDeEntrada { get; set; }
        public bool IsFiltrarFornecedores { get; set; }
        public bool IsFiltrarSituacaoDePagamento { get; set; }
        public bool IsFiltrarSituacaoDeRecebimento { get; set; }
        public bool IsIncluirOrdensComSaldoAPagar { get; set; }
        public bool IsIncluirOrdensComSaldoAReceber { get; set; }
        public bool IsIncluirOrdensSemSaldoAPagar { get; set; }
        public bool IsIncluirOrdensSemSaldoAReceber { get; set; }
    }
}
