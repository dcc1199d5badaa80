namespace DataTransfer.DTO
{
    /// <summary>Os saldos iniciais do IRPF de uma empresa, um por conta do plano, na ordem da classificação.</summary>
    public class SaldosIniciaisIRPFContainerDTO
    {
        public System.DateTime DataDeReferencia { get; set; }
        public int IdEmpresa { get; set; }
        public string NomeDaEmpresa { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.SaldosIniciaisIRPFContainerDTO.Saldo> SaldosSemHierarquia { get; set; } = new System.Collections.Generic.List<Saldo>();

        /// <summary>O saldo da conta, ou null se a conta não está no plano.</summary>
        public Saldo SaldoDaConta(int idConta)
        {
            return SaldosSemHierarquia.Find(s => s.IdConta == idConta);
        }

        public class Saldo
        {
            public int Grau { get; set; }
            public int IdConta { get; set; }
            public decimal? ValorCredito { get; set; }
            public decimal? ValorDebito { get; set; }
        }
    }
}
