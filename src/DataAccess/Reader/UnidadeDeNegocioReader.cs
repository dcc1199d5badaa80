/*
 * Reads business units as DTOs, each paired with its parent unit through IdUnidadeMae. Every
 * listing method composes the shared QueryUnidades projection with its own filter and ordering,
 * and nothing runs against Db until ToList or FirstOrDefault.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.Helpers;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public class UnidadeDeNegocioReader : BasicReader
    {
        /// <summary>
        /// Left join: DefaultIfEmpty keeps units that have no parent, so a top-level unit comes
        /// back with NomeDaUnidadeMae null instead of being dropped. Each read of this property
        /// builds a new query that has not yet run.
        /// </summary>
        public IQueryable<UnidadeDeNegocioDTO> QueryUnidades => from unidade   in Db.GetTable<UnidadeDeNegocioEntity>()
                                                                from unidadeMae in Db.GetTable<UnidadeDeNegocioEntity>().Where(unidadeMae => unidade.IdUnidadeMae == unidadeMae.Id).DefaultIfEmpty()
                                                                select new UnidadeDeNegocioDTO
                                                                {
                                                                    Ativa              = unidade.Ativa,
                                                                    Id                 = unidade.Id,
                                                                    Caption            = unidade.Nome,
                                                                    IdUnidadeMae       = unidade.IdUnidadeMae,
                                                                    Nome               = unidade.Nome,
                                                                    NomeDaUnidadeMae   = unidadeMae.Nome,
                                                                    TimeStamp          = unidade.TimeStamp
                                                                };

        public List<UnidadeDeNegocioDTO> ListaUnidades()
        {
            var queryUnidades = QueryUnidades.OrderBy(unidade => unidade.Nome);
            return queryUnidades.ToList();
        }

        public List<UnidadeDeNegocioDTO> ListaUnidades(List<int> ids)
        {
            // Unlike the other lists this one is not ordered by Nome. An empty ids list matches
            // nothing and gives an empty result.
            var queryUnidades = QueryUnidades.Where(unidade => ids.Contains(unidade.Id));
            return queryUnidades.ToList();
        }

        public List<UnidadeDeNegocioDTO> ListaUnidadesMae()
        {
            // Top-level units are those with a null IdUnidadeMae, and ListaUnidadesFilhas returns
            // the opposite set.
            var queryUnidades = QueryUnidades.Where(unidade => unidade.IdUnidadeMae == null).OrderBy(unidade => unidade.Nome);
            return queryUnidades.ToList();
        }

        public List<UnidadeDeNegocioDTO> ListaUnidadesFilhas()
        {
            var queryUnidades = QueryUnidades.Where(unidade => unidade.IdUnidadeMae != null).OrderBy(unidade => unidade.Nome);
            return queryUnidades.ToList();
        }

        public List<UnidadeDeNegocioDTO> ListaUnidadesPermitidas(int idUsuario)
        {
            // Permission rows are matched on both the unit id and the given user id through an
            // anonymous composite key. Only active child units are kept, and the result is
            // unordered. A unit appears once for each permission row that matches it.
            var queryUnidades = from unidade in QueryUnidades
                                join permissao in Db.GetTable<PermissaoDeAcessoAUnidadeDeNegocioEntity>()
                                     on new { IdUnidadeDeNegocio = unidade.Id, IdUsuario = idUsuario } equals new { permissao.IdUnidadeDeNegocio, permissao.IdUsuario }
                                where unidade.IdUnidadeMae != null && unidade.Ativa
                                select unidade;
            return queryUnidades.ToList();
        }

        public UnidadeDeNegocioDTO ConsultaUnidade(int idUnidade)
        {
            var query = QueryUnidades.Where(u => u.Id == idUnidade);
            // Returns null when no unit has this id.
            return query.FirstOrDefault();
        }
    }
}
