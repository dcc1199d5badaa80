namespace DataTransfer.DTO
{
    public class FiltroDeAdiantamentosAFornecedoresDTO
    {
        public bool IsOmitirFornecedoresSemSaldo { get; set; }
    }
}
