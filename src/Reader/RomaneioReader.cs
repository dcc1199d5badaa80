/*
 * Queries stored Romaneio entities, either by a list of Ids or to find the latest entry date of a
 * harvest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.entity;

namespace DataAccess.Reader
{
    public class RomaneioReader : BasicReader
    {
        public List<Romaneio> ListaRomaneiosIdentificados(IEnumerable<int> idsRomaneios)
        {
            var query = Db.GetTable<Romaneio>().Where(romaneio => idsRomaneios.Contains(romaneio.Id));
            return query.ToList();
        }

        /// <summary>
        /// Returns the most recent entry date, with the time of day removed, among slips that come
        /// from "LAVOURA" in the given agricultural year, have a producer and a destination, carry
        /// a positive final destination net weight, and hold a stock item of the given crop.
        /// Returns null when no slip qualifies.
        /// </summary>
        public DateTime? ConsultaDataDaUltimaColheita(int idAnoAgricola, int idCultura)
        {
            // The crop's stock item Ids are loaded into memory first, so that the slip query can
            // filter with Contains on that list.
            var idsItensDeEstoque = Db.GetTable<DataAccess.Entity.ItemDeEstoqueEntity>().Where(i => i.IdCultura == idCultura).Select(i => i.Id).ToList();
            var query = Db.GetTable<Romaneio>().Where(romaneio => romaneio.TipoDeOrigem == "LAVOURA"
                                                                  && romaneio.IdAnoAgricola == idAnoAgricola
                                                                  && romaneio.IdProdutor != null
                                                                  && romaneio.IdLocalDestino != null
                                                                  && romaneio.PesoLiquidoFinalDestino > 0
                                                                  && idsItensDeEstoque.Contains(romaneio.IdItemDeEstoque)
            ).OrderByDescending(romaneio => romaneio.DataDaEntrada.Date).Select(romaneio => romaneio.DataDaEntrada.Date);

            var resultado = query.ToList();

            return resultado.Any() ? query.First() : (DateTime?)null;
        }
    }
}
