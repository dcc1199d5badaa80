/*
 * Reads and replaces a user's current-account access permissions, stored as
 * PermissaoDeContaCorrenteEntity rows in a LINQ to SQL table. QueryPermissoes projects those rows
 * into PermissaoDeAcessoAContaCorrenteBO objects, and the listing method filters that projection
 * by user and materializes it. Saving compares the given permissions with the user's stored rows
 * and only queues inserts and deletes on the context from Db, so nothing is written until that
 * context submits its changes.
 */
using Domain.BasicInterfaces;
using Domain.ContabilidadeGerencial;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DataAccess.Entity;
using System.Data.Linq;
using System.Linq.Expressions;

namespace DataAccess.Repository
{
    public class PermissaoDeAcessoAContaCorrenteRepository : RepositoryBase, IPermissaoDeAcessoAContaCorrenteRepository
    {
        /// <summary>
        /// Builds the projection by property name: each writable BO property is bound to the entity
        /// property of the same name, wrapped in a Convert when the two types differ. The whole
        /// projection stays an expression tree, so the query provider can translate it and any
        /// filters added on BO properties later.
        /// </summary>
        public IQueryable<PermissaoDeAcessoAContaCorrenteBO> QueryPermissoes
        {
            get
            {
                Table<PermissaoDeContaCorrenteEntity> t = Db.GetTable<PermissaoDeContaCorrenteEntity>();
                var p = Expression.Parameter(typeof(PermissaoDeContaCorrenteEntity), "permissao");
                var binds = new List<MemberBinding>();
                var properties = from pi in typeof(PermissaoDeAcessoAContaCorrenteBO).GetProperties()
                                 let epi = typeof(PermissaoDeContaCorrenteEntity).GetProperty(pi.Name)
                                 where epi != null && pi.CanWrite
                                 select new { PropertyBO = pi, PropertyEntity = epi };
                foreach (var prop in properties)
                {
                    Expression ex = Expression.Property(p, prop.PropertyEntity);
                    if (prop.PropertyBO.PropertyType != prop.PropertyEntity.PropertyType)
                        ex = Expression.Convert(
                            ex, prop.PropertyBO.PropertyType);
                    binds.Add(Expression.Bind(prop.PropertyBO, ex));
                }
                MemberInitExpression expBO = Expression.MemberInit(
                    Expression.New(typeof(PermissaoDeAcessoAContaCorrenteBO)), binds);
                var expLambda = Expression.Lambda<Func<PermissaoDeContaCorrenteEntity, PermissaoDeAcessoAContaCorrenteBO>>(expBO, p);
                var q = t.Select(expLambda);
                return q;
            }
        }

        public List<PermissaoDeAcessoAContaCorrenteBO> ListaPermissoesDoUsuario(int idUsuario)
        {
            var query = QueryPermissoes.Where(p => p.IdUsuario == idUsuario);
            return query.ToList();
        }

        public void SalvaPermissoesDoUsuario(int idUsuario, IEnumerable<PermissaoDeAcessoAContaCorrenteBO> permissoes)
        {
            Table<PermissaoDeContaCorrenteEntity> table = Db.GetTable<PermissaoDeContaCorrenteEntity>();
            // Stored rows keyed by Id; whatever is still in this map after the loop was not in the
            // input and gets deleted. Example: stored Ids 1, 2 and 3 with input Ids 2 and 0 keep
            // 2, queue an insert for 0 and queue deletes for 1 and 3.
            var existenteMap = table.Where(p => p.IdUsuario == idUsuario).ToDictionary(p => p.Id);
            foreach(var p in permissoes)
            {
                // A matching row is kept as it is; its columns are not updated from the item.
                if(existenteMap.ContainsKey(p.Id))
                {
                    existenteMap.Remove(p.Id);
                }
                else
                {
                    PermissaoDeContaCorrenteEntity entity = new PermissaoDeContaCorrenteEntity();
                    // The new row's user comes from the item's IdUsuario, not from the idUsuario
                    // argument.
                    adapta(p, entity);
                    entity.PropertyChanged += p.EntityChanged;
                    table.InsertOnSubmit(entity);
                }
            }
            if (existenteMap.Any())
                table.DeleteAllOnSubmit(existenteMap.Values);
        }

        private void adapta(PermissaoDeAcessoAContaCorrenteBO permissao,PermissaoDeContaCorrenteEntity entity)
        {
            entity.IdContaCorrente = permissao.IdContaCorrente;
            entity.IdUsuario = permissao.IdUsuario;
            Copia(permissao.TimeStamp, entity.TimeStamp);
        }
    }
}
