/*
 * Contract for UsuarioBO: fetch one by id, list users, or fetch the user tied to the session.
 */
using System.Collections.Generic;
using Domain.Administracao;

namespace DataAccess.Repository
{
    public interface IUsuarioRepository
    {
        UsuarioBO Consulta(int idUsuario);

        List<UsuarioBO> ListaUsuarios();

        UsuarioBO ConsultaUsuarioDaSessao();
    }
}
