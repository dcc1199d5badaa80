/*
 * Lists users ordered by name, each with its profile name from a left join. A user without a
 * matching profile is still listed, with a null profile name.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class UsuarioReader
    {
        private IQueryable<UsuarioDTO> QueryUsuarios =>
            from u in Db.GetTable<UsuarioEntity>()
            join perfil in Db.GetTable<PerfilEntity>() on u.IdPerfil equals perfil.Id into perfis
            from perfil in perfis.DefaultIfEmpty()
            orderby u.Nome
            select new UsuarioDTO
            {
                Id = u.Id, TimeStamp = u.TimeStamp, Nome = u.Nome, Email = u.Email, Ativo = u.Ativo, IdPerfil = u.IdPerfil, NomeDoPerfil = perfil.Nome
            };
    }
}
