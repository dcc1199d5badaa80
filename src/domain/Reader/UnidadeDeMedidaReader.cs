/*
 * Reads units of measure as DTOs, either the whole list sorted by abbreviation or a single unit by
 * id, both built on one shared projection.
 */
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public class UnidadeDeMedidaReader : BasicReader
    {
        /// <summary>
        /// Shared by both public methods; it copies the conversion factor, the base-unit id and the
        /// multiple unchanged.
        /// </summary>
        private IQueryable<UnidadeDeMedidaDTO> QueryUnidades => from unidade in Db.GetTable<UnidadeDeMedidaEntity>()
                                                                select new UnidadeDeMedidaDTO
                                                                {
                                                                    Abreviatura = unidade.Abreviatura,
                                                                    FatorDeConversaoParaKg = unidade.FatorDeConversaoParaKg,
                                                                    Id = unidade.Id,
                                                                    IdUnidadeBasica = unidade.IdUnidadeBasica,
                                                                    Multiplo = unidade.Multiplo,
                                                                    TimeStamp = unidade.TimeStamp
                                                                };

        public List<UnidadeDeMedidaDTO> ListaUnidades()
        {
            // The ordering is part of the query, so sorting happens before the results are
            // materialised.
            var unidades = from unidade in QueryUnidades
                           orderby unidade.Abreviatura
                           select unidade;

            return unidades.ToList();
        }

        public UnidadeDeMedidaDTO ConsultaUnidade(int idUnidade)
        {
            // Returns null when no unit has the given id.
            return QueryUnidades.FirstOrDefault(u => u.Id == idUnidade);
        }
    }
}
