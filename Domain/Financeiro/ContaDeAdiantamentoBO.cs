/*
 * A company's advance account, tied to one ledger account, with an optional holder and an active
 * flag.
 */
namespace Domain.Financeiro
{
    public class ContaDeAdiantamentoBO : BasicBO
    {
        public bool Ativa { get; set; }
        public int IdContaContabil { get; set; }
        public int IdEmpresa { get; set; }
        public int? IdTitular { get; set; }
        public string Nome { get; set; }
    }
}
