/*
 * Accounting rule for one client's purchases. It holds optional debit and credit accounts for
 * suppliers and rebates, a cost center and a business unit. A separate debit account and cost
 * center apply to the non-reimbursable value.
 */
namespace DataTransfer.DTO
{
    public class RegraDeContabilizacaoDeComprasJMKDTO
    {
        public int? IdCentroDeCustos { get; set; }
        public int? IdCentroDeCustoValorNaoReembolsavel { get; set; }
        public int IdCliente { get; set; }
        public int? IdContaCreditoFornecedores { get; set; }
        public int? IdContaCreditoRebates { get; set; }
        public int? IdContaDebito { get; set; }
        public int? IdContaDebitoValorNaoReembolsavel { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
