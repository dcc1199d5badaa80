using System.Collections.Generic;
using System.Linq;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class CustosAgricolasReader
    {
        /// <summary>Area, estimated production (area x expected yield) and harvested production of the crop's fields in the
        /// agricultural year and cost centres of the filter, as one total (none when no field matches).</summary>
        private IEnumerable<ProducaoEArea> recuperaProducaoEArea()
        {
            var lavouras = Db.GetTable<Lavoura>()
                .Where(l => l.IdAnoAgricola == filtro.IdAnoAgricola && l.IdCultura == filtro.IdCultura && filtro.IdsCentrosDeCustos.Contains(l.IdCentroDeCusto))
                .Select(l => new { l.Area, l.Produtividade, l.Producao }).ToList();
            if (!lavouras.Any()) return new ProducaoEArea[0];
            return new[] { new ProducaoEArea { Area = lavouras.Sum(l => l.Area), ProducaoEstimada = lavouras.Sum(l => decimal.Round(l.Area * l.Produtividade, 2)), ProducaoEfetiva = lavouras.Sum(l => l.Producao) } };
        }

        /// <summary>The actual (non-forecast) accounting entries posted to the filter's cost centres.</summary>
        private List<Partida> recuperaPartidas()
        {
            var centros = filtro.IdsCentrosDeCustos;
            return Db.GetTable<PartidaContabil>()
                .Where(p => p.IdCentroDeCusto != null && centros.Contains(p.IdCentroDeCusto.Value) && !p.IsPrevisao)
                .Select(p => new Partida { DataReferencia = p.DataReferencia, IdConta = p.IdContaContabil, Natureza = p.Natureza, Valor = p.Valor })
                .ToList();
        }
    }
}
