/*
 * Plain data holder for a Condutor: Nome, Cpf, an optional IdFornecedor and an IsAtivo flag.
 */
namespace Domain.Vendas
{
    public class CondutorBO : BasicBO
    {
        public string Cpf { get; set; }
        public int? IdFornecedor { get; set; }
        public bool IsAtivo { get; set; }
        public string Nome { get; set; }
    }
}
