/*
 * Holds a payroll parameter that ties an accounting account to a supplier, with a flag for
 * grouping by CEI.
 */
namespace Domain.Financeiro
{
    public class ParametroDeFolhaDePagamentoBO : Domain.BasicBO
    {
        public int Id { get; set; }
        public int IdContaContabil { get; set; }
        public int IdFornecedor { get; set; }
        public bool IsAgruparPorCEI { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
