/*
 * Holds a vehicle owner's registration data: both Cpf and Cnpj fields, state registration, Rntrc,
 * state, an optional supplier link and an active flag. Nothing here picks which document applies.
 */
namespace Domain.Vendas
{
    public class ProprietarioDeVeiculoBO : Domain.BasicBO
    {
        public string Cnpj { get; set; }
        public string Cpf { get; set; }
        public int Id { get; set; }
        public int? IdFornecedor { get; set; }
        public int IdUnidadeDaFederacao { get; set; }
        public string InscricaoEstadual { get; set; }
        public bool IsAtivo { get; set; }
        public string Natureza { get; set; }
        public string Nome { get; set; }
        public string Rntrc { get; set; }
        public byte[] TimeStamp { get; set; }
        public string TipoDeProprietario { get; set; }
    }
}
