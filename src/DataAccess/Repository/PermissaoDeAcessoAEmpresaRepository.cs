/*
 * Reads and saves company access permissions, stored as PermissaoDeAcessoAEmpresaEntity rows,
 * either one at a time or as the whole set for a company or for a user. QueryPermissoes projects
 * rows into PermissaoDeAcessoAEmpresaBO objects by matching property names, and both list methods
 * filter that projection and materialize it. The two set-saving methods share one reconciliation:
 * stored rows are loaded into a map by Id, input items with a known Id are kept, new ones are
 * queued for insert and the rest are queued for delete. Every save only queues changes on the
 * context from Db.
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
    public class PermissaoDeAcessoAEmpresaRepository : RepositoryBase, IPermissaoDeAcessoAEmpresaRepository
    {
        /// <summary>
        /// A BO property gets a value only when it is writable and the entity has a property of the
        /// same name, converted when the types differ; BO properties without a counterpart are left
        /// as the constructor sets them.
        /// </summary>
        public IQueryable<PermissaoDeAcessoAEmpresaBO> QueryPermissoes
        {
            get
            {
                Table<PermissaoDeAcessoAEmpresaEntity> t = Db.GetTable<PermissaoDeAcessoAEmpresaEntity>();
                var p = Expression.Parameter(typeof(PermissaoDeAcessoAEmpresaEntity), "permissao");
                var binds = new List<MemberBinding>();
                var properties = from pi in typeof(PermissaoDeAcessoAEmpresaBO).GetProperties()
                                 let epi = typeof(PermissaoDeAcessoAEmpresaEntity).GetProperty(pi.Name)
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
                    Expression.New(typeof(PermissaoDeAcessoAEmpresaBO)), binds);
                var expLambda = Expression.Lambda<Func<PermissaoDeAcessoAEmpresaEntity, PermissaoDeAcessoAEmpresaBO>>(expBO, p);
                var q = t.Select(expLambda);
                return q;
            }
        }

        public List<PermissaoDeAcessoAEmpresaBO> ListaPermissoesDaEmpresa(int idEmpresa)
        {
            var query = QueryPermissoes.Where(p => p.IdEmpresa == idEmpresa);
            return query.ToList();
        }

        public List<PermissaoDeAcessoAEmpresaBO> ListaPermissoesDoUsuario(int idUsuario)
        {
            var query = QueryPermissoes.Where(p => p.IdUsuario == idUsuario);
            return query.ToList();
        }

        public void SalvaPermissao(PermissaoDeAcessoAEmpresaBO permissao)
        {
            Table<PermissaoDeAcessoAEmpresaEntity> table = Db.GetTable<PermissaoDeAcessoAEmpresaEntity>();
            // Id 0 marks a new permission and queues a fresh row; any other Id loads the row with
            // that Id from the table and overwrites its company, user and timestamp in place.
            if (permissao.Id == 0)
            {
                PermissaoDeAcessoAEmpresaEntity entity = new PermissaoDeAcessoAEmpresaEntity();
                adapta(permissao, entity);
                // The BO's EntityChanged handler is attached to the entity's PropertyChanged event
                // before the insert is queued.
                entity.PropertyChanged += permissao.EntityChanged;
                table.InsertOnSubmit(entity);
            }
            else
            {
                PermissaoDeAcessoAEmpresaEntity entity = table.Cast<PermissaoDeAcessoAEmpresaEntity>()
                    .Where(p => p.Id == permissao.Id).FirstOrDefault() ?? new PermissaoDeAcessoAEmpresaEntity();
                adapta(permissao, entity);
                entity.PropertyChanged += permissao.EntityChanged;
            }
        }

        /// <summary>
        /// Makes the company's stored rows match the input. Example: stored Ids 4 and 7 with input
        /// Ids 7 and 0 leave 7 untouched, queue an insert for 0 and queue a delete for 4. New rows
        /// take IdEmpresa from each item, not from the idEmpresa argument.
        /// </summary>
        public void SalvaPermissoesDaEmpresa(int idEmpresa, IEnumerable<PermissaoDeAcessoAEmpresaBO> permissoes)
        {
            Table<PermissaoDeAcessoAEmpresaEntity> table = Db.GetTable<PermissaoDeAcessoAEmpresaEntity>();
            var existenteMap = table.Where(p => p.IdEmpresa == idEmpresa).ToDictionary(p => p.Id);
            foreach (var p in permissoes)
            {
                if (existenteMap.ContainsKey(p.Id))
                {
                    existenteMap.Remove(p.Id);
                }
                else
                {
                    PermissaoDeAcessoAEmpresaEntity entity = new PermissaoDeAcessoAEmpresaEntity();
                    adapta(p, entity);
                    entity.PropertyChanged += p.EntityChanged;
                    table.InsertOnSubmit(entity);
                }
            }
            if (existenteMap.Any())
                table.DeleteAllOnSubmit(existenteMap.Values);
        }

        /// <summary>
        /// Same reconciliation keyed on the user, so this user's stored rows whose Id is absent
        /// from the input are queued for deletion whatever company they belong to.
        /// </summary>
        public void SalvaPermissoesDoUsuario(int idUsuario, IEnumerable<PermissaoDeAcessoAEmpresaBO> permissoes)
        {
            Table<PermissaoDeAcessoAEmpresaEntity> table = Db.GetTable<PermissaoDeAcessoAEmpresaEntity>();
            var existenteMap = table.Where(p => p.IdUsuario == idUsuario).ToDictionary(p => p.Id);
            foreach (var p in permissoes)
            {
                if (existenteMap.ContainsKey(p.Id))
                {
                    existenteMap.Remove(p.Id);
                }
                else
                {
                    PermissaoDeAcessoAEmpresaEntity entity = new PermissaoDeAcessoAEmpresaEntity();
                    adapta(p, entity);
                    entity.PropertyChanged += p.EntityChanged;
                    table.InsertOnSubmit(entity);
                }
            }
            if (existenteMap.Any())
                table.DeleteAllOnSubmit(existenteMap.Values);
        }

        /// <summary>
        /// Fills only the company, the user and the timestamp; the row Id is not set here.
        /// </summary>
        private void adapta(PermissaoDeAcessoAEmpresaBO permissao, PermissaoDeAcessoAEmpresaEntity entity)
        {
            entity.IdEmpresa = permissao.IdEmpresa;
            entity.IdUsuario = permissao.IdUsuario;
            Copia(permissao.TimeStamp, entity.TimeStamp);
        }
    }
}
