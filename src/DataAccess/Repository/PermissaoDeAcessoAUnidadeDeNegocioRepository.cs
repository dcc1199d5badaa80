/*
 * Lists and replaces the business-unit access permissions of a single user. QueryPermissoes maps
 * each table row to a business object without running anything, and ListaPermissoesDoUsuario adds
 * the user filter and runs it. SalvaPermissoesDoUsuario compares the stored rows with a new list
 * and queues the inserts and deletions that make them match, to be written when the data context
 * submits its changes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using Domain;
using Domain.ContabilidadeGerencial;
using Domain.interfaces;

using DataAccess.Entity;

namespace DataAccess.Repository
{
    public class PermissaoDeAcessoAUnidadeDeNegocioRepository : RepositoryBase, IPermissaoDeAcessoAUnidadeDeNegocioRepository
    {
        public IQueryable<PermissaoDeAcessoAUnidadeDeNegocioBO> QueryPermissoes
        {
            get
            {
                var queryPermissoes = Db.GetTable<PermissaoDeAcessoAUnidadeDeNegocioEntity>().Select(permissao => new PermissaoDeAcessoAUnidadeDeNegocioBO
                {
                    Id = permissao.Id,
                    IdUnidadeDeNegocio = permissao.IdUnidadeDeNegocio,
                    IdUsuario = permissao.IdUsuario,
                    TimeStamp = permissao.TimeStamp
                });
                return queryPermissoes;
            }
        }

        public List<PermissaoDeAcessoAUnidadeDeNegocioBO> ListaPermissoesDoUsuario(int idUsuario)
        {
            var lista = QueryPermissoes
                .Where(p => p.IdUsuario == idUsuario)
                .ToList();
            return lista;
        }

        public void SalvaPermissoesDoUsuario(int idUsuario, IEnumerable<PermissaoDeAcessoAUnidadeDeNegocioBO> permissoes)
        {
            var tabelaPermissoes = Db.GetTable<PermissaoDeAcessoAUnidadeDeNegocioEntity>();
            // These are the stored rows of this user, keyed by Id. Each incoming Id found here is
            // removed, so whatever remains at the end is deleted.
            var dicionario = tabelaPermissoes
                .Where(p => p.IdUsuario == idUsuario)
                .ToDictionary(p=> p.Id);
            foreach (var permissao in permissoes)
            {
                // If the same stored Id appears twice in the input, the second occurrence is no
                // longer in the dictionary and is inserted as a new row.
                if (dicionario.ContainsKey(permissao.Id))
                    dicionario.Remove(permissao.Id);
                else
                {
                    var entity = new PermissaoDeAcessoAUnidadeDeNegocioEntity();
                    adapta(permissao, entity);
                    // Attaches the business object's EntityChanged handler, so that property
                    // changes the new entity raises later are reported to it.
                    entity.PropertyChanged += permissao.EntityChanged;
                    tabelaPermissoes.InsertOnSubmit(entity);
                }
            }

            if (dicionario.Any())
                tabelaPermissoes.DeleteAllOnSubmit(dicionario.Values);
        }

        private void adapta(PermissaoDeAcessoAUnidadeDeNegocioBO permissao, PermissaoDeAcessoAUnidadeDeNegocioEntity entity)
        {
            entity.IdUnidadeDeNegocio = permissao.IdUnidadeDeNegocio;
            entity.IdUsuario = permissao.IdUsuario;
            Copia(permissao.TimeStamp, entity.TimeStamp);
        }
    }
}
