/*
 * Lists crop varieties by running a private deferred projection of VariedadeEntity into
 * VariedadeDTO, which ListaVariedades loads in full.
 */
using DataTransfer.DTO;
using System.Collections.Generic;
using DataAccess.Entity;
using System.Linq;

namespace DataAccess.Reader {
    public class VariedadeReader : BasicReader {
        IQueryable<VariedadeDTO> VariedadeDTO {
            get {
                var query = from variedade in Db.GetTable<VariedadeEntity>()
                            select new VariedadeDTO {
                                Ativo = variedade.Ativo,
                                Ciclo = variedade.Ciclo,
                                Id = variedade.Id,
                                IdCultura = variedade.IdCultura,
                                Nome = variedade.Nome,
                                TimeStamp = variedade.TimeStamp
                            };
                return query;
            }
        }

        public List<VariedadeDTO> ListaVariedades() {
            // No filter or ordering is applied. Varieties with Ativo false are included, and rows
            // come back in whatever order the database returns.
            return VariedadeDTO.ToList();
        }
    }
}
