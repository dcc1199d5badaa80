/*
 * Gathers the data for the per-animal performance report: the movement history of animals that
 * moved in the period, feed consumption per head per cost centre, each animal's vaccine and
 * medicine cost, feed cost per head, and animal counts per year range. recuperaMovimentos and
 * recuperaCustosVacinasEMedicamentos each call idsDosAnimais, so its query runs once per call.
 * Several sources come from CustosDeAnimalReader helpers given this reader's Db. Results are
 * materialised and then wrapped with AsQueryable, so later LINQ over them runs in memory.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;

namespace DataAccess.Reader
{
    public partial class DesempenhoPorAnimalReader
    {
        /// <summary>Every movement, up to the period's end, of the animals that moved in the period: the animal, its breed, the
        /// place, its company and cost centre, weights, values and carcass.</summary>
        private IQueryable<Movimento> recuperaMovimentos()
        {
            var db = Db;
            // Maps a place id to its cost centre. A movement whose place has no entry gets cost
            // centre 0 below.
            var centros = CustosDeAnimalReader.centrosDosLocais(db);
            // Animals are chosen by movements inside the period, but their movements are then read
            // with no lower date bound. An animal's earlier history is therefore kept, while an
            // animal that moved only after DataFinal is left out.
            var idsAnimais = idsDosAnimais();
            // These are inner joins, so a movement whose animal, breed, place or company row is
            // missing is dropped. The list is built before the lookup in centros, which is an
            // in-memory dictionary.
            var movimentos = (from ma in db.GetTable<MovimentoDeAnimalEntity>()
                              join m in db.GetTable<MovimentoDeRebanhoEntity>() on ma.IdMovimento equals m.Id
                              join animal in db.GetTable<AnimalEntity>() on ma.IdAnimal equals animal.Id
                              join raca in db.GetTable<RacaAnimalEntity>() on animal.IdRaca equals raca.Id
                              join local in db.GetTable<LocalDePecuariaEntity>() on m.IdLocal equals local.Id
                              join empresa in db.GetTable<EmpresaEntity>() on local.IdEmpresa equals empresa.Id
                              where idsAnimais.Contains(ma.IdAnimal) && m.Data <= DataFinal
                              select new { ma, m, animal, NomeDaRaca = raca.Nome, NomeDoLocal = local.Nome, NomeDaEmpresa = empresa.Nome }).ToList();
            return movimentos.Select(x => new Movimento
            {
                IdAnimal = x.ma.IdAnimal, IdMovimentoDeRebanho = x.m.Id, NomeDaEmpresa = x.NomeDaEmpresa, NomeDoLocal = x.NomeDoLocal,
                Codigo = x.animal.Codigo, Codigo2 = x.animal.Codigo2, Codigo3 = x.animal.Codigo3, Categoria = x.animal.Categoria,
                NomeDaRaca = x.NomeDaRaca, Procedencia = x.animal.Procedencia, Data = x.m.Data, Peso = x.ma.Peso, Valor = x.ma.Valor,
                ValorFrete = x.ma.ValorFrete, ValorComissao = x.ma.ValorComissao, IdTipoDeMovimento = x.m.IdTipoDeMovimento,
                IdCentroDeCusto = centros.TryGetValue(x.m.IdLocal, out var idCentro) ? idCentro : 0,
                PesoCarcaca = x.ma.PesoCarcaca, RendimentoCarcaca = x.ma.RendimentoCarcaca
            }).AsQueryable();
        }

        /// <summary>
        /// Gives the distinct ids of animals with any movement between DataInicial and DataFinal,
        /// both inclusive.
        /// </summary>
        private List<int> idsDosAnimais() =>
            (from ma in Db.GetTable<MovimentoDeAnimalEntity>()
             join m in Db.GetTable<MovimentoDeRebanhoEntity>() on ma.IdMovimento equals m.Id
             where m.Data >= DataInicial && m.Data <= DataFinal
             select ma.IdAnimal).Distinct().ToList();

        /// <summary>The feed each consumption sheet up to the period's end gave a head of each category, on the place's cost centre.</summary>
        private IQueryable<Consumo> recuperaConsumos()
        {
            var centros = CustosDeAnimalReader.centrosDosLocais(Db);
            // Each sheet is joined to its item rows, so a sheet with no items yields nothing.
            // Every sheet up to DataFinal is read, with no lower date bound.
            var consumos = (from c in Db.GetTable<ConsumoDeRacoesDaPecuariaEntity>()
                            join i in Db.GetTable<ConsumoDeRacaoDaPecuariaEntity>() on c.Id equals i.IdConsumoDeRacoes
                            where c.DataDeReferencia <= DataFinal
                            select new { c.Id, c.IdLocalDePecuaria, c.DataDeReferencia, i }).ToList();
            // Unlike movements, sheets whose place has no cost centre are dropped rather than set
            // to 0. Item rows are summed per sheet: for example, two rows giving a calf 1.5 and
            // 2.0 make ConsumoPorBezerro 3.5.
            return consumos.Where(c => centros.ContainsKey(c.IdLocalDePecuaria)).GroupBy(c => new { c.Id, c.IdLocalDePecuaria, c.DataDeReferencia })
                .Select(g => new Consumo
                {
                    IdCentroDeCusto = centros[g.Key.IdLocalDePecuaria], DataDeReferencia = g.Key.DataDeReferencia,
                    ConsumoPorBezerro = g.Sum(c => c.i.ConsumoPorBezerro), ConsumoPorBezerra = g.Sum(c => c.i.ConsumoPorBezerra),
                    ConsumoPorNovilho = g.Sum(c => c.i.ConsumoPorNovilho), ConsumoPorNovilha = g.Sum(c => c.i.ConsumoPorNovilha),
                    ConsumoPorBoi = g.Sum(c => c.i.ConsumoPorBoi), ConsumoPorVaca = g.Sum(c => c.i.ConsumoPorVaca), ConsumoPorTouro = g.Sum(c => c.i.ConsumoPorTouro)
                }).AsQueryable();
        }

        /// <summary>What the vaccines and medicines given to each animal of the report cost.</summary>
        private IQueryable<VacinasEMedicamentos> recuperaCustosVacinasEMedicamentos() =>
            CustosDeAnimalReader.recuperaAplicacoes(Db, idsDosAnimais()).GroupBy(a => a.IdAnimal)
                .Select(g => new VacinasEMedicamentos { IdAnimal = g.Key, Valor = g.Sum(a => a.Valor) }).AsQueryable();

        /// <summary>
        /// Copies the helper's feed cost per head, per cost centre and date, into this reader's
        /// type.
        /// </summary>
        private IQueryable<CustoRacoes> recuperaCustosRacoes() =>
            CustosDeAnimalReader.recuperaCustosPorCabeca(Db).Select(c => new CustoRacoes { IdCentroDeCusto = c.IdCentroDeCusto, Data = c.Data, Valor = c.Valor }).AsQueryable();

        /// <summary>
        /// Copies the animal counts per year range field by field. This one is returned as a plain
        /// IEnumerable, not wrapped with AsQueryable.
        /// </summary>
        private IEnumerable<ContagemDeAnimaisPorAno> recuperaContagemDeAnimaisPorAno() =>
            CustosDeAnimalReader.contaAnimaisPorAnos(Db).Select(c => new ContagemDeAnimaisPorAno { AnoInicial = c.AnoInicial, AnoFinal = c.AnoFinal, NumeroDeAnimais = c.NumeroDeAnimais });
    }
}
