/*
 * Finds the animals that had a herd movement in the filter's places and period, then returns every
 * movement of those animals up to the final date, with the animal's code, category, breed, origin,
 * place name, weight and movement type. It is built as two queries over the same joined movements:
 * one narrows to the period and places to collect animal ids, the other reads back those animals'
 * full histories.
 */
using System.Linq;
using DataAccess.Entity;

namespace DataAccess.Reader
{
    public partial class DesempenhoPorLocalReader
    {
        /// <summary>Every movement of the animals that passed through the filter's places (all places when none is given) in the
        /// filter's period, up to its final date.</summary>
        private IQueryable<Movimento> recuperaMovimentos()
        {
            var db = Db;
            var idsLocais = filtro.IdsLocais ?? new System.Collections.Generic.List<int>();

            var movimentos = from movimentoDeAnimal in db.GetTable<MovimentoDeAnimalEntity>()
                             join movimento in db.GetTable<MovimentoDeRebanhoEntity>() on movimentoDeAnimal.IdMovimento equals movimento.Id
                             select new { movimentoDeAnimal, movimento };
            if (filtro.DataFinal != null)
            {
                var dataFinal = filtro.DataFinal.Value;
                movimentos = movimentos.Where(m => m.movimento.Data <= dataFinal);
            }
            // Branches from the date-capped set, so the later read keeps the final-date cap but
            // drops the place and start-date filters.
            var noPeriodo = movimentos;
            if (idsLocais.Any()) noPeriodo = noPeriodo.Where(m => idsLocais.Contains(m.movimento.IdLocal));
            if (filtro.DataInicial != null)
            {
                var dataInicial = filtro.DataInicial.Value;
                noPeriodo = noPeriodo.Where(m => m.movimento.Data >= dataInicial);
            }
            // Example: with place 5 and a start in March, an animal that entered place 5 in April
            // is kept, and its January movement at place 2 is returned too.
            var idsAnimais = noPeriodo.Select(m => m.movimentoDeAnimal.IdAnimal).Distinct().ToList();

            // Inner joins leave out any movement whose animal, breed or place row has no match.
            return from m in movimentos
                   join animal in db.GetTable<AnimalEntity>() on m.movimentoDeAnimal.IdAnimal equals animal.Id
                   join raca in db.GetTable<RacaAnimalEntity>() on animal.IdRaca equals raca.Id
                   join local in db.GetTable<LocalDePecuariaEntity>() on m.movimento.IdLocal equals local.Id
                   where idsAnimais.Contains(animal.Id)
                   select new Movimento
                   {
                       IdAnimal = animal.Id,
                       IdMovimentoDeRebanho = m.movimento.Id,
                       IdLocal = m.movimento.IdLocal,
                       NomeDoLocal = local.Nome,
                       Codigo = animal.Codigo,
                       Categoria = animal.Categoria,
                       NomeDaRaca = raca.Nome,
                       Procedencia = animal.Procedencia,
                       Data = m.movimento.Data,
                       Peso = m.movimentoDeAnimal.Peso,
                       IdTipoDeMovimento = m.movimento.IdTipoDeMovimento
                   };
        }
    }
}
