/*
 * Materializes the crops, then fills in names from whole lookup tables that are read once into
 * dictionaries and matched in memory, not joined in the query. Each crop takes its farm's name and
 * company id, and the names of its culture, variety, plot and business unit.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.DAO
{
    public partial class LavouraDAO
    {
        /// <summary>Loads the crops with the names of their farm, culture, variety, plot and business unit, and the farm's company.</summary>
        private List<Lavoura> montaLavouras(IQueryable<Lavoura> lavouras)
        {
            var lista = lavouras.ToList();
            // With nothing to fill, this skips the five full-table reads.
            if (!lista.Any()) return lista;
            var db = WorkingUnit.GetDb();
            var fazendas = db.GetTable<Fazenda>().ToDictionary(f => f.Id);
            var culturas = db.GetTable<CulturaEntity>().ToDictionary(c => c.Id, c => c.Nome);
            var variedades = db.GetTable<VariedadeEntity>().ToDictionary(v => v.Id, v => v.Nome);
            var talhoes = db.GetTable<Talhao>().ToDictionary(t => t.Id, t => t.Nome);
            var unidades = db.GetTable<UnidadeDeNegocioEntity>().ToDictionary(u => u.Id, u => u.Nome);
            foreach (var lavoura in lista)
            {
                // With no matching farm, NomeDaFazenda and IdEmpresa keep whatever the crop
                // already held.
                if (fazendas.TryGetValue(lavoura.IdFazenda, out var fazenda))
                {
                    lavoura.NomeDaFazenda = fazenda.Nome;
                    lavoura.IdEmpresa = fazenda.IdEmpresa;
                }
                lavoura.NomeDaCultura = culturas.TryGetValue(lavoura.IdCultura, out var cultura) ? cultura : null;
                // A crop with IdVariedade null, or pointing at a missing variety, gets null; the
                // plot below works the same way.
                lavoura.NomeDaVariedade = lavoura.IdVariedade.HasValue && variedades.TryGetValue(lavoura.IdVariedade.Value, out var variedade) ? variedade : null;
                lavoura.NomeDoTalhao = lavoura.IdTalhao.HasValue && talhoes.TryGetValue(lavoura.IdTalhao.Value, out var talhao) ? talhao : null;
                lavoura.NomeDaUnidadeDeNegocio = unidades.TryGetValue(lavoura.IdUnidadeDeNegocio, out var unidade) ? unidade : null;
            }
            return lista;
        }
    }
}
