/*
 * Reads agricultural years from the repository and returns them as DTOs that copy the year's
 * fields. QueryAnos holds the shared mapping, and the listing and lookup methods filter or order
 * it. Each call to QueryAnos asks the repository for the year list again, so results reflect the
 * current data. ConsultaAno is the only method that fetches a single business object directly.
 */
using DataAccess.Context;
using DataAccess.Repository;
using DataTransfer.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Domain.interfaces;

namespace DataAccess.Reader
{
    public class AnoAgricolaReader : RepositoryBase
    {
        private readonly Repositorio repositorio = new Repositorio();

        /// <summary>
        /// Shared projection for every listing method; an empty repository list gives empty results
        /// rather than null.
        /// </summary>
        private IQueryable<AnoAgricolaDTO> QueryAnos
        {
            get
            {
                return repositorio
                    .AnosAgricolas
                    .ListaAnos()
                    .AsQueryable()
                    .Select(ano => new AnoAgricolaDTO
                {
                    AnoFinal = ano.AnoFinal,
                    AnoFormatado = ano.AnoFormatado,
                    AnoInicial = ano.AnoInicial,
                    Ativo = ano.Ativo,
                    DataFinal = ano.DataFinal,
                    DataInicial = ano.DataInicial,
                    Id = ano.Id,
                    TimeStamp = ano.TimeStamp
                });
            }
        }

        public List<AnoAgricolaDTO> ListaAnos()
        {
            return QueryAnos.ToList();
        }

        public List<AnoAgricolaDTO> ListaAnos(List<int> ids)
        {
            // An empty ids list gives an empty result; years are matched only by Id.
            return QueryAnos.Where(a => ids.Contains(a.Id)).ToList();
        }

        public List<AnoAgricolaDTO> ListaAnosAtivos()
        {
            // Inactive years are dropped, and the rest are ordered by AnoFormatado from highest to
            // lowest.
            return QueryAnos
                .Where(ano => ano.Ativo)
                .OrderByDescending(ano => ano.AnoFormatado)
                .ToList();
        }

        public AnoAgricolaDTO ConsultaAno(int idAnoAgricola)
        {
            var ano = repositorio.AnosAgricolas.ConsultaAno(idAnoAgricola);
            if(ano == null)
                return null;

            // The business object is given this reader's repository instance, while the returned
            // DTO copies only its plain fields.
            ano.Repositorio = repositorio;

            var anoDTO = new AnoAgricolaDTO
            {
                AnoFinal = ano.AnoFinal,
                AnoFormatado = ano.AnoFormatado,
                AnoInicial = ano.AnoInicial,
                Ativo = ano.Ativo,
                DataFinal = ano.DataFinal,
                DataInicial = ano.DataInicial,
                Id = ano.Id,
                TimeStamp = ano.TimeStamp
            };

            return anoDTO;
        }

        public AnoAgricolaDTO ConsultaUltimoAno()
        {
            // Inactive years are included here; this returns null when no year exists.
            var q = QueryAnos.OrderByDescending(anoAgricola => anoAgricola.AnoFormatado);
            return q.FirstOrDefault();
        }
    }
}
