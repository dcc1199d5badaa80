/*
 * Reads and replaces the set of storage-location access permissions held by one user.
 * QueryPermissoes projects rows to BOs, and ListaPermissoesDoUsuario filters that projection by
 * user. SalvaPermissoesDoUsuario makes the stored set match the given one by queueing inserts and
 * deletes.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.ContabilidadeGerencial;
using Domain.interfaces;


namespace DataAccess.Repository
{
    public class PermissaoDeAcessoALocalDeArmazenagemRepository : RepositoryBase, IPermissaoDeAcessoALocalDeArmazenagemRepository
    {
        public IQueryable<PermissaoDeAcessoALocalDeArmazenagemBO> QueryPermissoes
        {
            get
            {
                var query = from permissao in Db.GetTable<PermissaoDeLocalDeArmazenagemEntity>()
                            select new PermissaoDeAcessoALocalDeArmazenagemBO
                            {
                                Id = permissao.Id,
                                IdLocalDeArmazenagem = permissao.IdLocalDeArmazenagem,
                                IdUsuario = permissao.IdUsuario,
                                TimeStamp = permissao.TimeStamp
                            };
                return query;
            }
        }

        public List<PermissaoDeAcessoALocalDeArmazenagemBO> ListaPermissoesDoUsuario(int idUsuario)
        {
            return QueryPermissoes.Where(p => p.IdUsuario == idUsuario).ToList();
        }

        public void SalvaPermissoesDoUsuario(int idUsuario, IEnumerable<PermissaoDeAcessoALocalDeArmazenagemBO> permissoes)
        {
            var table = Db.GetTable<PermissaoDeLocalDeArmazenagemEntity>();
            // Each incoming Id found among the user's rows is removed from this dictionary, so
            // whatever remains at the end is deleted. For example, with rows 1, 2 and 3 stored and
            // incoming Ids 2 and 0, row 2 stays, a new row is inserted for 0, and rows 1 and 3 are
            // deleted.
            var permissoesDoDB = table.Where(p => p.IdUsuario == idUsuario).ToDictionary(p => p.Id);
            foreach (var permissao in permissoes)
            {
                // Matched rows are kept without copying any fields onto them. If the same Id
                // arrives twice, the second is inserted as a new row because the first already
                // removed the key.
                if(permissoesDoDB.ContainsKey(permissao.Id))
                    permissoesDoDB.Remove(permissao.Id);
                else
                {
                    var entity = new PermissaoDeLocalDeArmazenagemEntity();
                    adapta(permissao, entity);
                    entity.PropertyChanged += permissao.EntityChanged;
                    table.InsertOnSubmit(entity);
                }
            }
            if(permissoesDoDB.Any())
                table.DeleteAllOnSubmit(permissoesDoDB.Values);
        }
        
        /// <summary>
        /// IdUsuario is taken from the BO, not from the idUsuario argument.
        /// </summary>
        private void adapta(PermissaoDeAcessoALocalDeArmazenagemBO permissao, PermissaoDeLocalDeArmazenagemEntity entity)
        {
            entity.IdLocalDeArmazenagem = permissao.IdLocalDeArmazenagem;
            entity.IdUsuario = permissao.IdUsuario;
            Copia(permissao.TimeStamp, entity.TimeStamp);
        }
    }
}
