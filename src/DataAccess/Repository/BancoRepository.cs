/*
 * Looks up banks as BancoBO objects, either straight from the table or from an in-memory pool that
 * CriaPool loads once.
 */
using Domain.entity;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository
{
    public class BancoRepository : RepositoryBase, IBancoRepository
    {
        private Dictionary<int, Domain.Financeiro.BancoBO> pool;

        private IQueryable<Domain.Financeiro.BancoBO> QueryBancos
        {
            get
            {
                return Db.GetTable<Banco>()
                    .Select(banco => new Domain.Financeiro.BancoBO()
                    {
                        Codigo = banco.Codigo,
                        Id = banco.Id,
                        Nome = banco.Nome,
                        TimeStamp = banco.TimeStamp
                    });
            }
        }

        /// <summary>
        /// Loads every bank into the pool, keyed by Id. After this, Consulta no longer queries the
        /// database and will not see later changes.
        /// </summary>
        public void CriaPool()
        {
            this.pool = this.QueryBancos
                .ToDictionary(b => b.Id);
        }

        /// <summary>
        /// Without a pool, this queries the table. With a pool, it reads only the snapshot. An
        /// unknown id returns null in either case.
        /// </summary>
        public Domain.Financeiro.BancoBO Consulta(Int32 idBanco)
        {
            if (this.pool == null)
                return QueryBancos.FirstOrDefault(b => b.Id == idBanco);
            else
                return this.pool.ContainsKey(idBanco) ? this.pool[idBanco] : null;
        }
    }
}
