/*
 * Reads abastecimento records as DTOs through the inherited QueryAbastecimentosDTO and
 * QueryAbastecimentoDTO queries. One overload filters by period and by the storage locations the
 * repository allows. The other filters by a single location and optional dates, and a third method
 * fetches one record by Id.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataTransfer.DTO;
using Domain.interfaces;

#endregion

namespace DataAccess.Reader
{
    public partial class AbastecimentoDeCombustivelReader : BasicReader
    {
        /// <summary>
        /// Used here only to get the ids of the allowed storage locations.
        /// </summary>
        readonly IRepositorio repositorio = new Repositorio();

        public AbastecimentosDeCombustiveisDTO ListaAbastecimentos(FiltroAbastecimentosDeCombustiveisDTO filtro)
        {
            // The allowed ids are fetched before the query is built. An empty list matches no
            // record, so the result is then empty.
            var idsLocaisPermitidos = repositorio.LocaisDeArmazenagem.ListaIdsDosLocaisPermitidos();

            // Both period bounds are inclusive. Ordering by Id after the date gives records on the
            // same date a fixed order.
            var consulta =
                from abastecimento in QueryAbastecimentosDTO
                where abastecimento.DataReferencia >= filtro.Periodo.DataInicial
                    && abastecimento.DataReferencia <= filtro.Periodo.DataFinal
                    && idsLocaisPermitidos.Contains(abastecimento.IdLocalDeArmazenagem)
                orderby abastecimento.DataReferencia, abastecimento.Id
                select abastecimento;

            var abastecimentos = new AbastecimentosDeCombustiveisDTO
            {
                Abastecimentos = consulta.ToList()
            };

            abastecimentos.Normaliza();

            return abastecimentos;
        }

        /// <summary>
        /// Filters only by the given location, with no allowed-location check. A null date leaves
        /// that side open, so dataInicial null with dataFinal 31 Jan returns every record up to 31
        /// Jan.
        /// </summary>
        public List<AbastecimentoDeCombustivelDTO> ListaAbastecimentos(int idLocalDeArmazenagem, DateTime? dataInicial, DateTime? dataFinal)
        {
            var query =
                from abastecimento in QueryAbastecimentoDTO
                where abastecimento.IdLocalDeArmazenagem == idLocalDeArmazenagem
                    && (dataInicial == null || abastecimento.DataReferencia >= dataInicial)
                    && (dataFinal == null || abastecimento.DataReferencia <= dataFinal)
                select abastecimento;

            return query.ToList();
        }

        public AbastecimentoDeCombustivelDTO ConsultaAbastecimento(int idAbastecimento)
        {
            // Returns null when no record has the given Id.
            return QueryAbastecimentoDTO.FirstOrDefault(a => a.Id == idAbastecimento);
        }
    }
}
