/*
 * Reads and writes budget versions, each tied to an agricultural year id and a Safra string,
 * through the LINQ to SQL table returned by Db. QueryVersoes projects table rows into
 * VersaoDeOrcamentoAgricolaBO objects. Both ConsultaVersao overloads filter that projection and
 * return the first match or null. SalvaVersao and ExcluiVersao load or create the entity and only
 * queue the change, which reaches the database when the data context submits. adapta is the one
 * place that copies BO fields onto an entity, and both SalvaVersao branches use it.
 */
using Domain.interfaces;
using Domain.PlanejamentoAgricola;
using DataAccess.Entity;
using System.Linq;
using System.Data.Linq;

namespace DataAccess.Repository
{
    public class VersaoDeOrcamentoAgricolaRepository : RepositoryBase, IVersaoDeOrcamentoAgricolaRepository
    {
        public IQueryable<VersaoDeOrcamentoAgricolaBO> QueryVersoes
        {
            get
            {
                Table<VersaoDeOrcamentoAgricolaEntity> table = Db.GetTable<VersaoDeOrcamentoAgricolaEntity>();
                // Deferred: the query runs only when a caller enumerates it or calls
                // FirstOrDefault on it.
                return table.Select(versao => new VersaoDeOrcamentoAgricolaBO
                {
                    Id = versao.Id,
                    IdAnoAgricola = versao.IdAnoAgricola,
                    Safra = versao.Safra,
                    TimeStamp = versao.TimeStamp,
                });
            }
        }

        public VersaoDeOrcamentoAgricolaBO ConsultaVersao(int idVersao)
        {
            IQueryable<VersaoDeOrcamentoAgricolaBO> query = QueryVersoes.Where(versao => versao.Id == idVersao);
            return query.FirstOrDefault();
        }

        public VersaoDeOrcamentoAgricolaBO ConsultaVersao(int idAnoAgricola, string safra)
        {
            IQueryable<VersaoDeOrcamentoAgricolaBO> query = QueryVersoes.Where(versao => versao.IdAnoAgricola == idAnoAgricola && versao.Safra == safra);
            return query.FirstOrDefault();
        }

        public void SalvaVersao(VersaoDeOrcamentoAgricolaBO versao)
        {
            Table<VersaoDeOrcamentoAgricolaEntity> table = Db.GetTable<VersaoDeOrcamentoAgricolaEntity>();

            // Id 0 means a version not yet stored. Any other Id must already exist, or the method
            // throws.
            if (versao.Id == 0)
            {
                VersaoDeOrcamentoAgricolaEntity entity = new VersaoDeOrcamentoAgricolaEntity();
                adapta(versao, entity);
                // The handler is attached after adapta, so adapta's own assignments do not reach
                // the BO's handler.
                entity.PropertyChanged += versao.EntityChanged;
                table.InsertOnSubmit(entity);
            }
            else
            {
                VersaoDeOrcamentoAgricolaEntity entity = table.Cast<VersaoDeOrcamentoAgricolaEntity>().Where(v => v.Id == versao.Id).FirstOrDefault();
                if (entity == null) throw new System.Exception($"Versão de orçamento {versao.Id} não encontrada!");
                adapta(versao, entity);
                entity.PropertyChanged += versao.EntityChanged;
            }
        }

        public void ExcluiVersao(int idVersao)
        {
            Table<VersaoDeOrcamentoAgricolaEntity> table = Db.GetTable<VersaoDeOrcamentoAgricolaEntity>();
            VersaoDeOrcamentoAgricolaEntity entity = table.Cast<VersaoDeOrcamentoAgricolaEntity>().Where(v => v.Id == idVersao).FirstOrDefault();
            // Throws before anything is queued, so an unknown id leaves the table's pending
            // changes untouched.
            if (entity == null) throw new System.Exception($"Versão de orçamento {idVersao} não encontrada!");
            table.DeleteOnSubmit(entity);
        }

        /// <summary>
        /// Id is not copied, so the entity keeps its own Id in both the insert and the update
        /// branch. TimeStamp is passed through Copia rather than assigned.
        /// </summary>
        private void adapta(VersaoDeOrcamentoAgricolaBO bo, VersaoDeOrcamentoAgricolaEntity entity)
        {
            entity.IdAnoAgricola = bo.IdAnoAgricola;
            entity.Safra = bo.Safra;
            this.Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
