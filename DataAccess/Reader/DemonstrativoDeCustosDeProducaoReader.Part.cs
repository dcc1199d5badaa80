/*
 * Loads the realised accounting postings charged to the filter's selected cost centres, keeping
 * only date, account, nature and value for the production cost statement.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class DemonstrativoDeCustosDeProducaoReader
    {
        /// <summary>The realized accounting entries charged to the selected cost centres.</summary>
        private List<Partida> recuperaPartidas()
        {
            var centros = filtro.IdsCentrosDeCustosSelecionados;
            // Forecasts are excluded through the header entry's IsPrevisao, not the posting's. A
            // posting with no cost centre never matches.
            return (from p in Db.GetTable<PartidaContabil>()
                    join l in Db.GetTable<LancamentoContabilEntity>() on p.IdLancamento equals l.Id
                    where p.IdCentroDeCusto != null && centros.Contains(p.IdCentroDeCusto.Value) && !l.IsPrevisao
                    select new Partida { DataReferencia = l.DataReferencia, IdConta = p.IdContaContabil, Natureza = p.Natureza, Valor = p.Valor }).ToList();
        }
    }
}
