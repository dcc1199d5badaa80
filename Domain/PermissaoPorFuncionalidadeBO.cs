/*
 * Grants a profile one interface element, with the grant scoped by IdVersao.
 */
namespace Domain
{
    public class PermissaoPorFuncionalidadeBO : Domain.BasicBO
    {
        public int Id { get; set; }
        public int IdElementoDeInterface { get; set; }
        public int IdPerfil { get; set; }
        public int IdVersao { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
