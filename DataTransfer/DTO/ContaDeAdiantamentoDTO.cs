/*
 * Describes an advance account: optional holder, name, company, the ledger account it posts to
 * with its classification, and both an active flag and a situation text.
 */
namespace DataTransfer.DTO
{
    public class ContaDeAdiantamentoDTO
    {
        public int Id { get; set; }
        public int? IdTitular { get; set; }
        public string Nome { get; set; }
        public int IdEmpresa { get; set; }
        public string NomeDaEmpresa { get; set; }
        public int IdContaContabil { get; set; }
        public string Classificacao { get; set; }
        public bool Ativa { get; set; }
        public string Situacao { get; set; }
    }
}
