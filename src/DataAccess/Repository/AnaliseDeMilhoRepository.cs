/*
 * Maps stored corn-analysis rows to AnaliseDeMilhoBO objects and back, using the data context Db
 * inherited from RepositoryBase. Reads go through the QueryAnalises projection, which
 * ConsultaAnalise narrows to one row. SalvaAnalise and ExcluiAnalises look up or create entities
 * and queue inserts or deletes on Db; both rely on adapta to copy business-object fields onto an
 * entity. The queued changes reach the database only when the context's changes are submitted.
 */
using Domain.Graos;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository
{
    public class AnaliseDeMilhoRepository : RepositoryBase, IAnaliseDeMilhoRepository
    {
        /// <summary>
        /// Returns a deferred query, so no data is read until it is enumerated. Callers can add
        /// filters, and these are translated with the projection instead of running in memory.
        /// </summary>
        public IQueryable<AnaliseDeMilhoBO> QueryAnalises
        {
            get
            {
                var query = Db.GetTable<Entity.AnaliseDeMilhoEntity>();
                // Copies every column, including Id and TimeStamp, into a new business object per
                // row. A column added to the entity must be added here and in adapta to
                // round-trip.
                var boQuery = from analise in query
                              select new AnaliseDeMilhoBO()
                              {
                                  DataEHora = analise.DataEHora,
                                  Id = analise.Id,
                                  IdEmpresa = analise.IdEmpresa,        
                                  IdFornecedor = analise.IdFornecedor, 
                                  IdPesagem = analise.IdPesagem,       
                                  NumeroDaAmostra = analise.NumeroDaAmostra,    
                                  NumeroNotaFiscal = analise.NumeroNotaFiscal,  
                                  Observacoes = analise.Observacoes,     
                                  PercentualAmostraLimpa = analise.PercentualAmostraLimpa,
                                  PercentualAmostraSuja = analise.PercentualAmostraSuja, 
                                  PercentualArdidos = analise.PercentualArdidos,   
                                  PercentualArdidosEAvariados = analise.PercentualArdidosEAvariados,
                                  PercentualAvariados = analise.PercentualAvariados, 
                                  PercentualCarunchados = analise.PercentualCarunchados,
                                  PercentualGraosBons = analise.PercentualGraosBons, 
                                  PercentualImpurezas = analise.PercentualImpurezas,
                                  PercentualQuebrados = analise.PercentualQuebrados, 
                                  PercentualSadiosQuebrados = analise.PercentualSadiosQuebrados,
                                  PercentualUmidade = analise.PercentualUmidade,   
                                  PesoAmostraLimpa = analise.PesoAmostraLimpa, 
                                  PesoAmostraSuja = analise.PesoAmostraSuja,  
                                  PesoArdidos = analise.PesoArdidos,         
                                  PesoArdidosEAvariados = analise.PesoArdidosEAvariados,
                                  PesoAvariados = analise.PesoAvariados,      
                                  PesoCarunchados = analise.PesoCarunchados,     
                                  PesoGraosBons = analise.PesoGraosBons,       
                                  PesoImpurezas = analise.PesoImpurezas,       
                                  PesoQuebrados = analise.PesoQuebrados,       
                                  PesoSadiosQuebrados = analise.PesoSadiosQuebrados,
                                  PlacaDoVeiculo = analise.PlacaDoVeiculo,      
                                  TimeStamp = analise.TimeStamp, 
                                  Tipo = analise.Tipo        
                              };
                return boQuery;
            }
        }

        public AnaliseDeMilhoBO ConsultaAnalise(int idAnalise)
        {
            // Returns null when no row has this Id, rather than throwing.
            return QueryAnalises.FirstOrDefault(a => a.Id == idAnalise);
        }

        public void SalvaAnalise(AnaliseDeMilhoBO analise)
        {
            // Id 0 marks an analysis not yet stored; any other value must match an existing row,
            // or the method throws.
            if (analise.Id == 0)
            {
                Entity.AnaliseDeMilhoEntity entity = new Entity.AnaliseDeMilhoEntity();
                adapta(analise, entity);
                // Subscribes the business object to the entity's property changes, so that later
                // changes to the entity reach the business object through its EntityChanged
                // handler.
                entity.PropertyChanged += analise.EntityChanged;
                // Only queues the insert on the context; the row is written when the context
                // submits its changes.
                Db.GetTable<Entity.AnaliseDeMilhoEntity>().InsertOnSubmit(entity);
            }
            else
            {
                // Loads the tracked entity so that adapta's assignments are recorded by the
                // context as an update.
                var query = from analise2 in Db.GetTable<Entity.AnaliseDeMilhoEntity>().Cast<Entity.AnaliseDeMilhoEntity>()
                            where analise2.Id == analise.Id
                             select analise2;
                Entity.AnaliseDeMilhoEntity entity = query.FirstOrDefault();
                if (entity == null)
                    throw new Exception("Análise não encontrada!");
                adapta(analise, entity);
                entity.PropertyChanged += analise.EntityChanged;
            }
        }
        /// <summary>
        /// If the ids include a duplicate, this throws even when every row exists. For example, ids
        /// {1, 2, 2} match two rows, and 2 &lt; 3 raises the exception. An empty list matches
        /// nothing and deletes nothing.
        /// </summary>
        public void ExcluiAnalises(IEnumerable<int> idsAnalises)
        {
            // Contains on the id list is translated into a single query over all requested ids,
            // and ToList runs it at once.
            var listAnalise = (from analise in Db.GetTable<Entity.AnaliseDeMilhoEntity>().Cast<Entity.AnaliseDeMilhoEntity>()
                               where idsAnalises.Contains(analise.Id)
                               select analise).ToList();
            // Checks that every requested id was found before anything is queued, so a missing id
            // cancels the whole batch.
            if (listAnalise.Count < idsAnalises.Count())
                throw new Exception("Análise(s) não encontrada(s)!");
            Db.GetTable<Entity.AnaliseDeMilhoEntity>().DeleteAllOnSubmit(listAnalise);
        }


        /// <summary>
        /// Copies fields from the business object onto the entity. It never assigns Id, so an
        /// existing entity keeps its stored key.
        /// </summary>
        private void adapta(AnaliseDeMilhoBO bo, Entity.AnaliseDeMilhoEntity entity)
        {
            entity.DataEHora = bo.DataEHora;
            entity.IdEmpresa = bo.IdEmpresa;
            entity.IdFornecedor = bo.IdFornecedor;
            entity.IdPesagem = bo.IdPesagem;
            entity.NumeroDaAmostra = bo.NumeroDaAmostra;
            entity.NumeroNotaFiscal = bo.NumeroNotaFiscal;
            entity.Observacoes = bo.Observacoes;
            entity.PercentualAmostraLimpa = bo.PercentualAmostraLimpa;
            entity.PercentualAmostraSuja = bo.PercentualAmostraSuja;
            entity.PercentualArdidos = bo.PercentualArdidos;
            entity.PercentualArdidosEAvariados = bo.PercentualArdidosEAvariados;
            entity.PercentualAvariados = bo.PercentualAvariados;
            entity.PercentualCarunchados = bo.PercentualCarunchados;
            entity.PercentualGraosBons = bo.PercentualGraosBons;
            entity.PercentualImpurezas = bo.PercentualImpurezas;
            entity.PercentualQuebrados = bo.PercentualQuebrados;
            entity.PercentualSadiosQuebrados = bo.PercentualSadiosQuebrados;
            entity.PercentualUmidade = bo.PercentualUmidade;
            entity.PesoAmostraLimpa = bo.PesoAmostraLimpa;
            entity.PesoAmostraSuja = bo.PesoAmostraSuja;
            entity.PesoArdidos = bo.PesoArdidos;
            entity.PesoArdidosEAvariados = bo.PesoArdidosEAvariados;
            entity.PesoAvariados = bo.PesoAvariados;
            entity.PesoCarunchados = bo.PesoCarunchados;
            entity.PesoGraosBons = bo.PesoGraosBons;
            entity.PesoImpurezas = bo.PesoImpurezas;
            entity.PesoQuebrados = bo.PesoQuebrados;
            entity.PesoSadiosQuebrados = bo.PesoSadiosQuebrados;
            entity.PlacaDoVeiculo = bo.PlacaDoVeiculo;
            entity.Tipo = bo.Tipo;
            // TimeStamp is passed to Copia instead of being assigned like the other fields.
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
