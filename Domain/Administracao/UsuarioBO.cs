/*
 * User record with profile, optional manager, active flag and a purchase limit value.
 */
namespace Domain.Administracao
{
    public class UsuarioBO : BasicBO
    {
        /// <summary>
        /// Each access builds a new PerfilRepository and queries again; keep the result in a local
        /// when it is used more than once.
        /// </summary>
        public PerfilBO Perfil => new DataAccess.Repository.PerfilRepository().ConsultaPerfil(IdPerfil);

        public bool Ativo { get; set; }
        public string Email { get; set; }
        public int IdPerfil { get; set; }
        public int? IdUsuarioGestor { get; set; }
        public string Nome { get; set; }
        public string Senha { get; set; }
        public decimal ValorAlcadaCompras { get; set; }
    }
}
