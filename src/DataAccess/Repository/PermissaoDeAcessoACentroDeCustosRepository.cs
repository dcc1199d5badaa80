/*
 * Reads and replaces the set of cost-centre access permissions held by one user. QueryPermissoes
 * projects table rows into business objects as a deferred query, and ListaPermissoesDoUsuario
 * filters that query by user and materializes it. SalvaPermissoesDoUsuario reconciles the stored
 * rows with a supplied list by queueing inserts and deletes on the data context, so nothing
 * reaches the database until those pending changes are submitted.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;

using Domain;
using Domain.ContabilidadeGerencial;
using Domain.interfaces;

using DataAccess.Entity;

namespace DataAccess.Repository
{
    public class PermissaoDeAcessoACentroDeCustosRepository : RepositoryBase, IPermissaoDeAcessoACentroDeCustosRepository
    {
        public IQueryable<PermissaoDeAcessoACentroDeCustosBO> QueryPermissoes
        {
            get
            {
                var queryPermissoes = Db.GetTable<PermissaoDeAcessoACentroDeCustosEntity>().Select(permissao => new PermissaoDeAcessoACentroDeCustosBO
                {
                    Id = permissao.Id,
                    IdCentroDeCustos = permissao.IdCentroDeCustos,
                    IdUsuario = permissao.IdUsuario,
                    TimeStamp = permissao.TimeStamp
                });
                return queryPermissoes;
            }
        }

        public List<PermissaoDeAcessoACentroDeCustosBO> ListaPermissoesDoUsuario(int idUsuario)
        {
            var lista = QueryPermissoes
                .Where(p => p.IdUsuario == idUsuario)
                .ToList();
            return lista;
        }

        public void SalvaPermissoesDoUsuario(int idUsuario, IEnumerable<PermissaoDeAcessoACentroDeCustosBO> permissoes)
        {
            var tabelaPermissoes = Db.GetTable<PermissaoDeAcessoACentroDeCustosEntity>();
            // These are this user's existing rows, keyed by Id, and the entries still left after
            // the loop are the ones absent from the new list. For example, stored Ids 1, 2 and 3
            // with incoming Ids 2 and 0 keep 2, insert the item with Id 0, and delete 1 and 3.
            var dicionario = tabelaPermissoes
                .Where(p => p.IdUsuario == idUsuario)
                .ToDictionary(p=> p.Id);
            foreach (var permissao in permissoes)
            {
                // A matching Id keeps the stored row as it is, and its other fields are not
                // updated.
                if (dicionario.ContainsKey(permissao.Id))
                    dicionario.Remove(permissao.Id);
                else
                {
                    var entity = new PermissaoDeAcessoACentroDeCustosEntity();
                    adapta(permissao, entity);
                    entity.PropertyChanged += permissao.EntityChanged;
                    tabelaPermissoes.InsertOnSubmit(entity);
                }
            }

            if (dicionario.Any())
                tabelaPermissoes.DeleteAllOnSubmit(dicionario.Values);
        }

        private void adapta(PermissaoDeAcessoACentroDeCustosBO permissao, PermissaoDeAcessoACentroDeCustosEntity entity)
        {
            entity.IdCentroDeCustos = permissao.IdCentroDeCustos;
            entity.IdUsuario = permissao.IdUsuario;
            Copia(permissao.TimeStamp, entity.TimeStamp);
        }
    }
}
