/*
 * Projects profiles to DTOs with id, name and timestamp, then lists them all in query order or
 * finds one by id.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader {
    public class PerfilReader : BasicReader {
        private IQueryable<PerfilDTO> QueryPerfis {
            get {
                var query =
                    from perfil in Db.GetTable<PerfilEntity>()
                    select new PerfilDTO {
                        Id = perfil.Id,
                        Nome = perfil.Nome,
                        TimeStamp = perfil.TimeStamp
                    };
                return query;
            }
        }

        public List<PerfilDTO> ListaPerfis() {
            return QueryPerfis.ToList();
        }

        public PerfilDTO ConsultaPerfil(int idPerfil) {
            // Returns null when no profile has this id.
            var perfil = QueryPerfis.FirstOrDefault(p=>p.Id == idPerfil);
            return perfil;
        }
    }
}
