/*
 * Lists the feed consumption records of livestock places that belong to the given companies,
 * within an inclusive date range. Each row carries the place name, the total head count and the
 * total feed used, both computed inside the same query.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ConsumosDeRacoesDaPecuariaReader
    {
        /// <summary>The consumptions of the period in the places of the companies the user may see, with the feed they used.</summary>
        IQueryable<ConsumosDeRacoesDaPecuariaDTO.Item> recuperaItens(FiltroDeConsumosDeRacoesDaPecuariaDTO filtro, List<int> idsEmpresas)
        {
            // A null place list is treated as empty.
            var idsLocais = filtro.IdsLocaisDePecuaria ?? new List<int>();
            // An empty place list means no place filter at all, so every place of the allowed
            // companies counts.
            var todosOsLocais = !idsLocais.Any();
            // Both bounds are compared against the date part of the filter's dates and are
            // inclusive.
            return
                from c in Db.GetTable<ConsumoDeRacoesDaPecuariaEntity>()
                join local in Db.GetTable<LocalDePecuariaEntity>() on c.IdLocalDePecuaria equals local.Id
                where idsEmpresas.Contains(local.IdEmpresa) && (todosOsLocais || idsLocais.Contains(c.IdLocalDePecuaria))
                      && c.DataDeReferencia >= filtro.DataInicial.Date && c.DataDeReferencia <= filtro.DataFinal.Date
                select new ConsumosDeRacoesDaPecuariaDTO.Item
                {
                    // Head count is the sum of the seven categories. The total feed is each feed
                    // line's per-head rate multiplied by that category's head count, summed over
                    // the categories and over the lines. For example, with 10 bois at 2.5 and 5
                    // vacas at 3 on one line, that line gives 25 + 15 = 40. The nullable Sum with
                    // ?? 0 gives a record with no feed lines a total of 0.
                    Id = c.Id, DataDeReferencia = c.DataDeReferencia, IdLocalDePecuaria = c.IdLocalDePecuaria, NomeDoLocalDePecuaria = local.Nome,
                    NumeroDeAnimais = c.NumeroDeBezerros + c.NumeroDeBezerras + c.NumeroDeNovilhos + c.NumeroDeNovilhas + c.NumeroDeBois + c.NumeroDeVacas + c.NumeroDeTouros,
                    ConsumoTotal = Db.GetTable<ConsumoDeRacaoDaPecuariaEntity>().Where(i => i.IdConsumoDeRacoes == c.Id)
                        .Sum(i => (decimal?)(i.ConsumoPorBezerro * c.NumeroDeBezerros + i.ConsumoPorBezerra * c.NumeroDeBezerras + i.ConsumoPorNovilho * c.NumeroDeNovilhos
                                  + i.ConsumoPorNovilha * c.NumeroDeNovilhas + i.ConsumoPorBoi * c.NumeroDeBois + i.ConsumoPorVaca * c.NumeroDeVacas + i.ConsumoPorTouro * c.NumeroDeTouros)) ?? 0
                };
        }
    }
}
