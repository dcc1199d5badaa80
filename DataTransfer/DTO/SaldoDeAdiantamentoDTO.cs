namespace DataTransfer.DTO
{
    public class SaldoDeAdiantamentoDTO
    {
        public System.DateTime? DataDoUltimoAdiantamento { get; set; }
        public int IdClienteFornecedor { get; set; }
        public int Saldo { get; set; }
        public int SaldoFluxoDeCaixa { get; set; }
    }
}
