namespace DataTransfer.DTO
{
    public class FiltroDeOrdensDeServicosFrotasDTO
    {
        public bool IsConsiderarOrdensComPendencias { get; set; }
        public bool IsConsiderarOrdensSemPendencias { get; set; }
        public bool IsFiltrarClientes { get; set; }
        public bool IsFiltrarDataDeEntrada { get; set; }
        public bool IsFiltrarFornecedores { get; set; }
        public bool IsFiltrarNumeroDaOS { get; set; }
        public bool IsFiltrarPendencias { get; set; }
        public int NumeroDaOS { get; set; }
        public int NumeroDeDiasDoPeriodoDeEntrada { get; set; }
    }
}
