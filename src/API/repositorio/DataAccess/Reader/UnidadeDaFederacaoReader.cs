/*
 * Reads federative units from UnidadeDaFederacaoEntity as DTOs. QueryUnidades is a public deferred
 * projection, ListaUnidades loads every unit, and ConsultaUnidade fetches a single unit by id.
 */
using DataTransfer.DTO;
using System.Collections.Generic;
using DataAccess.Entity;
using System.Linq;

namespace DataAccess.Reader {
    public class UnidadeDaFederacaoReader : BasicReader {
        public IQueryable<UnidadeDaFederacaoDTO> QueryUnidades {
            get {
                var query = from unidade in Db.GetTable<UnidadeDaFederacaoEntity>()
                            select new UnidadeDaFederacaoDTO {
                                    Id = unidade.Id,
                                    Nome = unidade.Nome,
                                    Sigla = unidade.Sigla,
                                    TimeStamp = unidade.TimeStamp
                            };
                return query;
            }
        }

        public List<UnidadeDaFederacaoDTO> ListaUnidades() {
            // The list is sorted by Sigla, not by Nome.
            return QueryUnidades.OrderBy(u => u.Sigla).ToList();
        }

        public UnidadeDaFederacaoDTO ConsultaUnidade(int idUnidade) {
            // Returns null when no unit has the given id.
            return QueryUnidades.FirstOrDefault(u => u.Id == idUnidade);
        }
    }
}
