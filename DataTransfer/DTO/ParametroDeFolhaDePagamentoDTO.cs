/*
 * Payroll setting that pairs an accounting account (Id, short code, name) with a supplier. It adds
 * a flag to group by CEI and a TimeStamp.
 */
namespace DataTransfer.DTO
{
    public class ParametroDeFolhaDePagamentoDTO
    {
        public byte[] TimeStamp { get; set; }
        public int IdContaContabil { get; set; }
        public int CodigoReduzidoDaContaContabil { get; set; }
        public string NomeDaContaContabil { get; set; }
        public int IdFornecedor { get; set; }
        public string NomeDoFornecedor { get; set; }
        public bool IsAgruparPorCEI { get; set; }

        public int Id { get; set; }
    }
}
