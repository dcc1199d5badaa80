/*
 * Exposes maintenance types as a query projected to TipoDeManutencaoDTO, and builds a sorted list
 * and a lookup by id on top of it. Each read of QueryTipos composes a new query, and nothing is
 * fetched until Lista or Consulta enumerates it.
 */
namespace DataAccess.Reader
{
    using System.Collections.Generic;
    using System.Data.Linq;
    using System.Linq;
    using DataTransfer.DTO;
    using Domain.entity;

    public class TipoDeManutencaoReader : BasicReader
    {
        public IQueryable<TipoDeManutencaoDTO> QueryTipos
        {
            get
            {
                var queryTipos = this.Db.GetTable<DataAccess.Entity.TipoDeManutencaoEntity>().
                                     Select(tipo => new TipoDeManutencaoDTO()
                                     {
                                          Id = tipo.Id,
                                          IsAtivo = tipo.IsAtivo,
                                          Descricao = tipo.Descricao,
                                          Observacoes = tipo.Observacoes,
                                          TimeStamp = tipo.TimeStamp
                                     });
                return queryTipos;
            }
        }

        public List<TipoDeManutencaoDTO> Lista()
        {
            // Sorts by Descricao after projection, then materializes the whole set.
            return this.QueryTipos.OrderBy(n => n.Descricao).ToList();
        }


        public TipoDeManutencaoDTO Consulta(int idTipo)
        {
            // Returns null when no type has the given id.
            return this.QueryTipos.FirstOrDefault(n => n.Id == idTipo);
        }
    }
}
