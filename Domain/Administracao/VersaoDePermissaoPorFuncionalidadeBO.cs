/*
 * One version of the per-feature permissions: when it was made and by which user, if any.
 */
namespace Domain.Administracao
{
    public class VersaoDePermissaoPorFuncionalidadeBO : Domain.BasicBO
    {
        public System.DateTime DataEHora { get; set; }
        public int Id { get; set; }
        public int? IdUsuario { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
