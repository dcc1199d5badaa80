/*
 * Reads financing categories as id, name and timestamp, either all at once or one by id. Both
 * methods share the QueryCategorias projection, which runs only when it is listed or queried.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System.Linq;
using System.Collections.Generic;

namespace DataAccess.Reader
{
    public class CategoriaDeFinanciamentoReader : BasicReader
    {
        private IQueryable<CategoriaDeFinanciamentoDTO> QueryCategorias
        {
            get
            {
                var query =
                    from categoria in Db.GetTable<CategoriaDeFinanciamentoEntity>()

                    select new CategoriaDeFinanciamentoDTO
                    {
                        Id = categoria.Id,
                        Nome = categoria.Nome,
                        TimeStamp = categoria.TimeStamp
                    };

                return query;
            }
        }

        /// <summary>
        /// There is no ordering, so the list comes back in whatever order the database returns.
        /// </summary>
        public List<CategoriaDeFinanciamentoDTO> ListaCategorias()
        {
            return QueryCategorias.ToList();
        }

        /// <summary>
        /// Returns null when no category has the given id.
        /// </summary>
        public CategoriaDeFinanciamentoDTO ConsultaCategoria(int idCategoria)
        {
            return QueryCategorias.FirstOrDefault(c => c.Id == idCategoria);
        }
    }
}
