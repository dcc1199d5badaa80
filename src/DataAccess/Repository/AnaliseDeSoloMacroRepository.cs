/*
 * Maps soil analysis records between the database table and business objects for reading, saving
 * and deleting. Reads go through QueryAnalises, a projection of the table into business objects,
 * which ConsultaAnalise filters by id. SalvaAnalise and ExcluiAnalise work on the tracked table
 * rows instead: they insert, update through adapta, or delete, and only queue those changes on the
 * shared Db context. After a save, the business object's EntityChanged handler is attached to the
 * row's PropertyChanged event.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using Domain.ControleAgricola;
using Domain.interfaces;

namespace DataAccess.Repository
{
    public class AnaliseDeSoloMacroRepository : RepositoryBase, IAnaliseDeSoloMacroRepository
    {
        /// <summary>
        /// The projection is deferred, so each access builds a new query, and filters that callers
        /// add, such as the one in ConsultaAnalise, become part of the database query rather than
        /// running in memory. The results are new business objects, not tracked rows, so editing
        /// them does not change the table.
        /// </summary>
        public IQueryable<AnaliseDeSoloMacroBO> QueryAnalises
        {
            get
            {
                return Db.GetTable<AnaliseDeSoloMacroEntity>().Select(analise => new AnaliseDeSoloMacroBO
                {
                    Al = analise.Al,
                    C = analise.C,
                    Ca = analise.Ca,
                    Ctc = analise.Ctc,
                    DataDaAmostragem = analise.DataDaAmostragem,
                    DataDoLaudo = analise.DataDoLaudo,
                    Hal = analise.Hal,
                    Id = analise.Id,
                    IdLaboratorio = analise.IdLaboratorio,
                    IdTalhao = analise.IdTalhao,
                    K = analise.K,
                    Mg = analise.Mg,
                    Mo = analise.Mo,
                    N = analise.N,
                    NumeroDaAmostra = analise.NumeroDaAmostra,
                    NumeroDoLaboratorio = analise.NumeroDoLaboratorio,
                    PMehlich = analise.PMehlich,
                    PResina = analise.PResina,
                    PhCaCl2 = analise.PhCaCl2,
                    PhSmp = analise.PhSmp,
                    Profundidade = analise.Profundidade,
                    S = analise.S,
                    TimeStamp = analise.TimeStamp,
                    V = analise.V

                });


            }
        }
      
        public AnaliseDeSoloMacroBO ConsultaAnalise(int idAnalise)
        {
         // Returns null when no row has the given id.
         return    QueryAnalises.FirstOrDefault(a =>a.Id == idAnalise );   
        }

        public void SalvaAnalise(AnaliseDeSoloMacroBO analise)
        {
            // An id of 0 marks a record that is not yet stored; any other id must match an
            // existing row or the method throws.
            if (analise.Id == 0)
            {
                AnaliseDeSoloMacroEntity entityNew = new AnaliseDeSoloMacroEntity();
                adapta(analise,entityNew);
                // The handler is attached after adapta has filled the row, so the changes made by
                // that copy are not reported to the business object; only later changes are.
                entityNew.PropertyChanged += analise.EntityChanged;
                // The insert is only queued here; the row is written when the context submits its
                // changes.
                Db.GetTable<AnaliseDeSoloMacroEntity>().InsertOnSubmit(entityNew);
                
                return;
            }

            // Fetches the tracked row so that the assignments in adapta are seen by change
            // tracking. For example, an analysis with Id 7 and no row 7 in the table reaches the
            // throw below.
            var entity = Db.GetTable<AnaliseDeSoloMacroEntity>().Cast<AnaliseDeSoloMacroEntity>().Where(a =>a.Id == analise.Id).FirstOrDefault();

            if (entity == null)
                throw new Exception("Análise não encontrada!");

            adapta(analise,entity);
            entity.PropertyChanged += analise.EntityChanged;
        }

        public void ExcluiAnalise(int idAnalise)
        {
            AnaliseDeSoloMacroEntity entity = Db.GetTable<AnaliseDeSoloMacroEntity>().Cast<AnaliseDeSoloMacroEntity>().Where(a => a.Id == idAnalise).FirstOrDefault();

            if (entity == null)
                throw new Exception("Análise não encontrada!");

            // Queued like the insert; the row stays in the table until the changes are submitted.
            Db.GetTable<AnaliseDeSoloMacroEntity>().DeleteOnSubmit(entity);
        }

        /// <summary>
        /// Copies every data field from the business object onto the row, except Id, which selects
        /// the row and is left unchanged; TimeStamp is handed to Copia instead of being assigned.
        /// </summary>
        private void adapta(AnaliseDeSoloMacroBO bo, AnaliseDeSoloMacroEntity entity)
        {
            entity.Al = bo.Al;            
            entity.C = bo.C;            
            entity.Ca = bo.Ca;            
            entity.Ctc = bo.Ctc;            
            entity.DataDaAmostragem = bo.DataDaAmostragem;            
            entity.DataDoLaudo = bo.DataDoLaudo;            
            entity.Hal = bo.Hal;            
            entity.IdLaboratorio = bo.IdLaboratorio;            
            entity.IdTalhao = bo.IdTalhao;            
            entity.K = bo.K;            
            entity.Mg = bo.Mg;            
            entity.Mo = bo.Mo;            
            entity.N = bo.N;            
            entity.NumeroDaAmostra = bo.NumeroDaAmostra;            
            entity.NumeroDoLaboratorio = bo.NumeroDoLaboratorio;            
            entity.PMehlich = bo.PMehlich;            
            entity.PResina = bo.PResina;            
            entity.PhCaCl2 = bo.PhCaCl2;            
            entity.PhSmp = bo.PhSmp;            
            entity.Profundidade = bo.Profundidade;            
            entity.S = bo.S;            
            entity.V = bo.V;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
