/*
 * Reads and saves value equivalences, each tied to a domain, a variable and an original value, by
 * converting between EquivalenciaEntity rows and EquivalenciasDTO. ListaEquivalencias filters a
 * DTO projection by domain. SalvaEquivalencias loads that domain's existing entities by Id,
 * updates the ones that match, queues new ones for insert and submits everything at once.
 */
using System.Collections.Generic;
using Domain;
using Domain.Equivalencia;
using System.Linq;
using DataAccess.Entity;
using System.Data.Linq;
using DataTransfer.DTO;

namespace DataAccess.Repository
{
    public class EquivalenciaRepository : RepositoryBase
    {
        /// <summary>
        /// Projects all rows with no filter, so callers narrow the query and it still runs in the
        /// database.
        /// </summary>
        private IQueryable<EquivalenciasDTO.Equivalencia> QueryEquivalenciasDTO
        {
            get
            {
                var queryDTO = from equivalencia in Db.GetTable<EquivalenciaEntity>()
                               select new EquivalenciasDTO.Equivalencia()
                               {
                                   Dominio = equivalencia.Dominio,
                                   Id = equivalencia.Id,
                                   TimeStamp = equivalencia.TimeStamp,
                                   Variavel = equivalencia.Variavel,
                                   ValorOriginal = equivalencia.ValorOriginal,
                                   ValorEquivalente = equivalencia.ValorEquivalente
                               };
                return queryDTO;
            }
        }

        public EquivalenciasDTO ListaEquivalencias(string dominio)
        {
            EquivalenciasDTO response = new EquivalenciasDTO();
            response.Dominio = dominio;

            response.Equivalencias = QueryEquivalenciasDTO.Where(e => e.Dominio == dominio).ToList();
            
            return response;
        }

        public void SalvaEquivalencias(EquivalenciasDTO equivalencias)
        {
            Table<EquivalenciaEntity> table = Db.GetTable<EquivalenciaEntity>();
            // Only this domain's rows are loaded, so a DTO Id from another domain is not matched.
            Dictionary<int, EquivalenciaEntity> dictionary = table
                .Where(e => e.Dominio == equivalencias.Dominio)
                .ToDictionary(e => e.Id);

            foreach(EquivalenciasDTO.Equivalencia dto in equivalencias.Equivalencias)
            {
                // For example, a dto with Id 5 updates the loaded entity 5, while a dto with Id 0
                // gets a new entity.
                EquivalenciaEntity entity = dictionary.ContainsKey(dto.Id) ? dictionary[dto.Id] : new EquivalenciaEntity();

                adapta(equivalencias.Dominio, dto, entity);

                // Because adapta copies dto.Id, only dtos with Id 0 are inserted. Stored entities
                // missing from the DTO list are left untouched.
                if (entity.Id == 0)
                    table.InsertOnSubmit(entity);
            }

            // One SubmitChanges writes both the inserts and the updates to tracked entities.
            Db.SubmitChanges();
        }

        private void adapta(string dominio, EquivalenciasDTO.Equivalencia dto, EquivalenciaEntity entity)
        {
            // The domain always comes from the container, so every entry is stored under
            // equivalencias.Dominio.
            entity.Dominio = dominio;

            entity.Id = dto.Id;
            entity.Variavel = dto.Variavel;
            entity.ValorOriginal = dto.ValorOriginal;
            entity.ValorEquivalente = dto.ValorEquivalente;

            Copia(dto.TimeStamp, entity.TimeStamp);
        }


    }
}
