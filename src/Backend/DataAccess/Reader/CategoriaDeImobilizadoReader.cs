/*
 * Reads fixed-asset categories as DTOs with id, name and timestamp, and lists them sorted by name.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public class CategoriaDeImobilizadoReader : Repository.RepositoryBase
    {
        private IQueryable<CategoriaDeImobilizadoDTO> QueryCategorias =>
            from categoria in Db.GetTable<CategoriaDeImobilizado>()
            select new CategoriaDeImobilizadoDTO
            {
                Id = categoria.Id,
                Nome = categoria.Nome,
                TimeStamp = categoria.TimeStamp
            };

        public List<CategoriaDeImobilizadoDTO> ListaCategorias()
        {
            // Sorting runs in the query before materializing. An empty table yields an empty list.
            return QueryCategorias.OrderBy(c => c.Nome).ToList();
        }

    }
}
