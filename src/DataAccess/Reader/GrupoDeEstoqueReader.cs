/*
 * Exposes stock groups as DTOs. One projection of the group table is built in QueryGrupos, and
 * each list or lookup method filters, sorts or narrows that same query. The query is deferred, so
 * each method runs it only when it calls ToList or FirstOrDefault.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader {

    public class GrupoDeEstoqueReader : BasicReader {

        /// <summary>
        /// Each read returns a fresh query that has not run yet. Callers can add where and orderby
        /// clauses, and these are composed into it before execution.
        /// </summary>
        public IQueryable<GrupoDeEstoqueDTO> QueryGrupos {
            get {
                var query =
                        from grupo in Db.GetTable<GrupoDeEstoqueEntity>()
                        select new GrupoDeEstoqueDTO {
                            Ativo = grupo.Ativo,
                            Id = grupo.Id,
                            IdContaContabil = grupo.IdContaContabil,
                            IdContaOrcamento = grupo.IdContaOrcamento,
                            IdCustoDespesa = grupo.IdCustoDespesa,
                            IdContaMercadoriasAReceber = grupo.idContaMercadoriasAReceber,
                            Nome = grupo.Nome,
                            TimeStamp = grupo.TimeStamp
                        };

                return query;
            }
        }

        public List<GrupoDeEstoqueDTO> ListaGrupos() {
            var query =
                from grupo in this.QueryGrupos
                orderby grupo.Nome
                select grupo;

            return query.ToList();
        }

        /// <summary>
        /// Keeps only groups whose Id appears in ids. No ordering is applied, unlike the
        /// parameterless overload, which sorts by Nome.
        /// </summary>
        public List<GrupoDeEstoqueDTO> ListaGrupos(List<int> ids) {
            var query =
                from grupo in this.QueryGrupos
                where ids.Contains(grupo.Id)
                select grupo;

            return query.ToList();
        }


        /// <summary>
        /// Returns the default value rather than throwing when no group has idGrupo.
        /// </summary>
        public GrupoDeEstoqueDTO ConsultaGrupo(int idGrupo) {
            var query =
                from g in this.QueryGrupos
                where g.Id == idGrupo
                select g;

            return query.FirstOrDefault();
        }

    }

}
