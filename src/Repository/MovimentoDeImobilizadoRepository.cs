/*
 * Maps stored fixed-asset movement rows to MovimentoDeImobilizadoBO objects and saves them back
 * through LINQ to SQL tables. QueryMovimentos builds the projection that both ConsultaMovimento
 * overloads filter to a single match. SalvaMovimentos and ExcluiMovimentos only queue inserts,
 * updates and deletes on the table, which stay pending until the context submits its changes.
 * adapta copies the business fields onto an entity for both new and existing rows.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using DataAccess.Entity;
using Domain.Imobilizado;
using Domain.interfaces;

namespace DataAccess.Repository
{
    public class MovimentoDeImobilizadoRepository : RepositoryBase, IMovimentoDeImobilizadoRepository
    {
        /// <summary>
        /// Stays an IQueryable, so filters added by callers are translated into the SQL query
        /// rather than applied in memory.
        /// </summary>
        public IQueryable<MovimentoDeImobilizadoBO> QueryMovimentos
        {
            get
            {
                var queryMovimentos =
                    from movimento in Db.GetTable<MovimentoDeImobilizadoEntity>()
                    select new MovimentoDeImobilizadoBO()
                    {
                        DataDeReferencia = movimento.DataDeReferencia,
                        DataDoMovimento = movimento.DataDoMovimento,
                        Id = movimento.Id,
                        IdAnoAgricola = movimento.IdAnoAgricola,
                        IdItem = movimento.IdItem,
                        IdTipo = movimento.IdTipo,
                        IdUsuario = movimento.IdUsuario,
                        TimeStamp = movimento.TimeStamp,
                        Valor = movimento.Valor
                    };

                return queryMovimentos;
            }
        }

        public MovimentoDeImobilizadoBO ConsultaMovimento(int idTipo, int idItemDeImobilizado, int idAnoAgricola)
        {
            var query = (from movimento in QueryMovimentos
                         where movimento.IdTipo == idTipo &&
                               movimento.IdItem == idItemDeImobilizado &&
                               movimento.IdAnoAgricola == idAnoAgricola
                         select movimento);

            // Returns null when nothing matches; with several matches and no ordering, which row
            // comes back is not fixed.
            var retorno = query.FirstOrDefault();
            return retorno;
        }

        public MovimentoDeImobilizadoBO ConsultaMovimento(int idTipo, int idItemDeImobilizado, DateTime dataDeReferencia)
        {
            var query = (from movimento in QueryMovimentos
                         where movimento.IdTipo == idTipo &&
                               movimento.IdItem == idItemDeImobilizado &&
                               movimento.DataDeReferencia == dataDeReferencia
                         select movimento);

            // Compares dates exactly, so any time part in dataDeReferencia must equal the stored
            // value.
            var retorno = query.FirstOrDefault();
            return retorno;
        }

        public void SalvaMovimentos(IEnumerable<MovimentoDeImobilizadoBO> movimentos)
        {
            var query = Db.GetTable<MovimentoDeImobilizadoEntity>();
            // Loads every existing entity in one query instead of one per movement; ids of zero or
            // less are left out.
            var ids = movimentos.Where(m => m.Id > 0).Select(m => m.Id).ToList();
            var movimentosEncontrados = (from movimento in query
                                         where ids.Contains(movimento.Id)
                                         select movimento).ToDictionary(m => m.Id);

            foreach (var mov in movimentos)
            {
                // Id 0 marks a new movement, and any other id is treated as existing; for example,
                // Id -1 is not among the loaded ids, so it throws "Movimento -1 não encontrado!".
                if (mov.Id == 0)
                {
                    var entity = new MovimentoDeImobilizadoEntity();
                    adapta(mov, entity);

                    // The business object is notified of later property changes on its entity.
                    entity.PropertyChanged += mov.EntityChanged;

                    query.InsertOnSubmit(entity);
                }
                else
                {
                    var entity = movimentosEncontrados.ContainsKey(mov.Id) ? movimentosEncontrados[mov.Id] : null;
                    // Movements handled before the missing one stay queued or modified when this
                    // throws.
                    if (entity == null) throw new Exception(string.Format("Movimento {0} não encontrado!", mov.Id));

                    adapta(mov, entity);
                    entity.PropertyChanged += mov.EntityChanged;
                }
            }
        }

        public void ExcluiMovimentos(IEnumerable<int> idsMovimentos)
        {
            var queryExclui = Db.GetTable<MovimentoDeImobilizadoEntity>();
            // Ids with no matching row are ignored, and an empty list deletes nothing.
            var listaExclusao = (from exclui in queryExclui
                                 where idsMovimentos.Contains(exclui.Id)
                                 select exclui).ToList();

            queryExclui.DeleteAllOnSubmit(listaExclusao);
        }

        /// <summary>
        /// Id is not copied, so the entity keeps its own key.
        /// </summary>
        private void adapta(MovimentoDeImobilizadoBO bo, MovimentoDeImobilizadoEntity entity)
        {
            entity.DataDeReferencia = bo.DataDeReferencia;
            entity.DataDoMovimento = bo.DataDoMovimento;
            entity.IdAnoAgricola = bo.IdAnoAgricola;
            entity.IdItem = bo.IdItem;
            entity.IdTipo = bo.IdTipo;
            entity.IdUsuario = bo.IdUsuario;
            entity.Valor = bo.Valor;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
