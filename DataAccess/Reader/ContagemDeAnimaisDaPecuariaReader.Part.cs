/*
 * Counts the animals present at one place on a date, grouped by category, as a deferred query.
 */
using System;
using System.Linq;
using DataAccess.Entity;

namespace DataAccess.Reader
{
    public partial class ContagemDeAnimaisDaPecuariaReader
    {
        /// <summary>Animals present at the place on the date (entries there up to the date outnumber exits), counted by category.</summary>
        IQueryable<ContagemPorCategoria> recuperaContagens(DateTime data, int idLocal)
        {
            // Each animal movement at this place up to and including the date counts +1 if its
            // type's nature is "ENTRADA", and −1 otherwise. An animal with a positive sum is
            // present; for example, entry, exit, entry gives +1.
            var saldos = from item in Db.GetTable<MovimentoDeAnimalEntity>()
                         join movimento in Db.GetTable<MovimentoDeRebanhoEntity>() on item.IdMovimento equals movimento.Id
                         join tipo in Db.GetTable<TipoDeMovimentoDeRebanhoEntity>() on movimento.IdTipoDeMovimento equals tipo.Id
                         where movimento.IdLocal == idLocal && movimento.Data <= data
                         group tipo.Natureza == "ENTRADA" ? 1 : -1 by item.IdAnimal into grupo
                         where grupo.Sum() > 0
                         select grupo.Key;
            // Only categories with at least one present animal get a row.
            return from animal in Db.GetTable<AnimalEntity>()
                   where saldos.Contains(animal.Id)
                   group animal by animal.Categoria into grupo
                   select new ContagemPorCategoria { Categoria = grupo.Key, Contagem = grupo.Count() };
        }
    }
}
