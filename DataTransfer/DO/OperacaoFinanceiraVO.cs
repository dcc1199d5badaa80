namespace DataTransfer.DO
{
    /// <summary>The operations a financial movement records (MovimentacaoFinanceira.IdOperacao) that the readers pick out by code.</summary>
    public class OperacaoFinanceiraVO
    {
        /// <summary>The release of a financing contract's money into a bank account (the movement carries IdContratoDeFinanciamento).</summary>
        public static readonly OperacaoFinanceiraVO LiberacaoDeFinanciamento = new OperacaoFinanceiraVO { Id = 8, Nome = "Liberação de financiamento" };

        public int Id { get; set; }
        public string Nome { get; set; }

        public override string ToString() => Nome;
    }
}
