/*
 * Exposes farming years as a deferred query that projects AnoAgricolaEntity rows into AnoAgricola
 * DTOs, and builds a wrapper holding only the active ones, materialized when the wrapper is built.
 */
using System.Linq;
using DataAccess.Context;
using DataTransfer.Constantes;
using DataAccess.Repository;
using MobileDataTransfer.DTO;
using static MobileDataTransfer.DTO.AnosAgricolasMDTO;
using DataAccess.Entity;


namespace DataAccess.Reader
{
    public class AnosAgricolasMDTOReader : RepositoryBase
    {
        /// <summary>
        /// Each read builds a new deferred query in which Nome takes AnoFormatado, and nothing runs
        /// until it is enumerated.
        /// </summary>
        public IQueryable<AnoAgricola> QueryAnosAgricolas
        {
            get
            {
                var anosAgricolas = Db.GetTable<AnoAgricolaEntity>().Select(ano => new AnoAgricola
                {
                    Id = ano.Id,
                    Nome = ano.AnoFormatado,
                    Ativo = ano.Ativo
                });

                return anosAgricolas;
            }
        }

        public AnosAgricolasMDTO ListaAnosAtivos()
        {
            // The Ativo filter is composed into the same query before ToList, so only active years
            // are fetched.
            var queryLinhas = QueryAnosAgricolas.Where(ano => ano.Ativo);

            return new AnosAgricolasMDTO
            {
                AnosAgricolas = queryLinhas.ToList()
            };
        }

        private readonly Repositorio repositorio = new Repositorio();
    }
}
