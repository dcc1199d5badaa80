/*
 * Lists all users or only active ones, or fetches one user by id, from the QueryUsuarios query.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataTransfer.DTO;
using Domain.interfaces;

namespace DataAccess.Reader
{
    public partial class UsuarioReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Repositorio();

        public List<UsuarioDTO> ListaUsuarios() => QueryUsuarios.ToList();

        /// <summary>
        /// The Ativo filter is added to the query before ToList, so only active rows are loaded.
        /// </summary>
        public List<UsuarioDTO> ListaUsuariosAtivos() => QueryUsuarios.Where(u => u.Ativo).ToList();

        /// <summary>
        /// Yields the default value when no user has the given id.
        /// </summary>
        public UsuarioDTO ConsultaUsuario(int idUsuario) => QueryUsuarios.FirstOrDefault(u => u.Id == idUsuario);
    }
}
