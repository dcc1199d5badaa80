/*
 * Lists active users, each left-joined to its PermissaoPastaEntity row for one pasta, sorted by
 * Nome.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Repository
{
    public partial class PastaRepository
    {
        /// <summary>Os usuários ativos, cada um com a permissão que tem na pasta (Autorizado) ou sem ela.</summary>
        private IQueryable<PastaDTO.Permissao> queryPermissoes(int idPasta)
        {
            // The IdPasta filter sits inside the joined set, so users without a row still appear
            // with permissao null; a user with two rows for the pasta appears twice.
            return from usuario in Db.GetTable<UsuarioEntity>().Where(usuario => usuario.Ativo)
                   join permissao in Db.GetTable<PermissaoPastaEntity>().Where(p => p.IdPasta == idPasta) on usuario.Id equals permissao.IdUsuario into permissoes
                   from permissao in permissoes.DefaultIfEmpty()
                   orderby usuario.Nome
                   select new PastaDTO.Permissao
                   {
                       // Id 0 marks a user with no permission row; otherwise it is that row's Id.
                       Autorizado = permissao != null,
                       Id = permissao == null ? 0 : permissao.Id,
                       IdUsuario = usuario.Id,
                       Nome = usuario.Nome
                   };
        }
    }
}
