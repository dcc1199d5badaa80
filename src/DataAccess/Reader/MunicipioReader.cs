/*
 * Reads municipalities with the name and abbreviation of their state, looked up by id, by IBGE
 * code, all of them, or a given set of ids. All four methods filter the same QueryMunicipios
 * projection, so adding a field there changes what each of them returns.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public class MunicipioReader : BasicReader
    {
        /// <summary>
        /// This is an inner join with the state table, so a municipality whose IdEstado has no
        /// state row is dropped from every result.
        /// </summary>
        private IQueryable<MunicipioDTO> QueryMunicipios
        {
            get
            {
                var query =
                    from municipio in Db.GetTable<MunicipioEntity>()
                    join estado in Db.GetTable<UnidadeDaFederacaoEntity>() on municipio.IdEstado equals estado.Id

                    select
                        new MunicipioDTO
                        {
                            CodigoIBGE = municipio.CodigoIBGE,
                            CodigoTom = municipio.CodigoTom,
                            Id = municipio.Id,
                            IdEstado = municipio.IdEstado,
                            Nome = municipio.Nome,
                            NomeDoEstado = estado.Nome,
                            SiglaDoEstado = estado.Sigla,
                            TimeStamp = municipio.TimeStamp,
                        };

                return query;
            }
        }

        public MunicipioDTO ConsultaMunicipio(int idMunicipio)
        {
            return QueryMunicipios.FirstOrDefault(m => m.Id == idMunicipio);
        }

        /// <summary>
        /// Returns null when no municipality has this IBGE code.
        /// </summary>
        public MunicipioDTO ConsultaMunicipioUsandoCodigoIbge(string codigoIbge)
        {
            return QueryMunicipios.FirstOrDefault(m => m.CodigoIBGE == codigoIbge);
        }

        public List<MunicipioDTO> ListaMunicipios()
        {
            return QueryMunicipios.ToList();
        }

        /// <summary>
        /// Ids that are not in the table are skipped, and an id repeated in the input still yields
        /// one row, since it only filters the query.
        /// </summary>
        public List<MunicipioDTO> ListaMunicipios(IEnumerable<int> idsMunicipios)
        {
            var query =
                QueryMunicipios
                .Where(municipio => idsMunicipios.Contains(municipio.Id));

            return query.ToList();
        }
    }
}
