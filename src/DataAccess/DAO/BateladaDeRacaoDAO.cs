/*
 * Loads one BateladaDeRacaoEntity by Id. It reads from the context's BateladasDeRacaoCache when
 * that is set and from the database table otherwise, then keeps the row only if its stock item
 * exists.
 */
using DataAccess.Context;
using DataAccess.Entity;
using Domain.entity;
using Infra.Type;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.DAO
{
    public class BateladaDeRacaoDAO : DAO<BateladaDeRacaoEntity>
    {
        public BateladaDeRacaoEntity Consulta(int idBatelada)
        {
            IQueryable<BateladaDeRacaoEntity> query;

            if (db.BateladasDeRacaoCache != null)
                query = db.BateladasDeRacaoCache.Cast<BateladaDeRacaoEntity>().Where(batelada => batelada.Id == idBatelada).AsQueryable();
            else
                query = db.GetTable<BateladaDeRacaoEntity>().Cast<BateladaDeRacaoEntity>().Where(batelada => batelada.Id == idBatelada);

            return montaBateladas(query).FirstOrDefault();
        }

        public BateladaDeRacaoEntity Salva(BateladaDeRacaoEntity batelada)
        {
            return DAO<BateladaDeRacaoEntity>.Save(batelada);
        }

        /// <summary>
        /// The inner join on IdItemDeEstoque selects just the batelada, so one whose item row is
        /// missing is dropped and Consulta returns null.
        /// </summary>
        private List<BateladaDeRacaoEntity> montaBateladas(IQueryable<BateladaDeRacaoEntity> queryBase)
        {
            var bateladaJoin =
                (from batelada in queryBase
                 join item in db.GetTable<ItemDeEstoqueEntity>()
                 on
                batelada.IdItemDeEstoque equals item.Id
                 select batelada);
            return bateladaJoin.ToList();
        }
    }
}
