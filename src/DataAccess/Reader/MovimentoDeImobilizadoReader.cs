/*
 * Reads fixed-asset movements through one projection shared by both filters. Each filter takes a
 * movement type, a set of item ids, and either an agricultural year or a reference date. An empty
 * id set matches no rows.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace DataAccess.Reader {
    public class MovimentoDeImobilizadoReader : BasicReader {
        public IQueryable<MovimentoDeImobilizadoDTO> QueryMovimentos => Db.GetTable<Entity.MovimentoDeImobilizadoEntity>()
                .Select(movimento => new MovimentoDeImobilizadoDTO {
                    DataDeReferencia = movimento.DataDeReferencia,
                    DataDoMovimento = movimento.DataDoMovimento,
                    Id = movimento.Id,
                    IdAnoAgricola = movimento.IdAnoAgricola,
                    IdItem = movimento.IdItem,
                    IdTipo = movimento.IdTipo,
                    IdUsuario = movimento.IdUsuario,
                    TimeStamp = movimento.TimeStamp,
                    Valor = movimento.Valor
                });

        public List<MovimentoDeImobilizadoDTO> ListaMovimentos(int idTipo, int idAnoAgricola, IEnumerable<int> idsItens) {
            var query = QueryMovimentos.Where(movimento => movimento.IdTipo == idTipo
                                                           && idsItens.Contains(movimento.IdItem)
                                                           && movimento.IdAnoAgricola == idAnoAgricola);
            return query.ToList();
        }

        /// <summary>
        /// Movements are matched by exact equality on the reference date, so a date with a
        /// different time part does not match.
        /// </summary>
        public List<MovimentoDeImobilizadoDTO> ListaMovimentos(int idTipo, System.DateTime dataDeReferencia, IEnumerable<int> idsItens) {
            var query = QueryMovimentos.Where(movimento =>
                    movimento.IdTipo == idTipo && idsItens.Contains(movimento.IdItem) && movimento.DataDeReferencia == dataDeReferencia);
            return query.ToList();
        }
    }
}
