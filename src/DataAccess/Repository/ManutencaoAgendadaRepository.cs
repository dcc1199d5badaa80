/*
 * Maps scheduled-maintenance rows to ManutencaoAgendadaBO objects and writes BO changes back.
 * Reads go through QueryManutencoesAgendadas, so filters such as the one in ConsultaManutencao
 * become part of that query. Writes only queue inserts, updates and deletes on the table. Each
 * saved entity gets the BO's EntityChanged handler on PropertyChanged, so later changes to the
 * entity reach the BO. adapta is the single place that copies BO fields onto an entity, and it
 * never copies Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.Frota;
using Domain.interfaces;

namespace DataAccess.Repository
{
    public class ManutencaoAgendadaRepository : RepositoryBase, IManutencaoAgendadaRepository
    {
        /// <summary>
        /// A new projection is built on each get and does not run until enumerated, so callers'
        /// Where or FirstOrDefault calls become part of the same query.
        /// </summary>
        public IQueryable<ManutencaoAgendadaBO> QueryManutencoesAgendadas
        {
            get
            {
                var query = from manutencaoAgendada in Db.GetTable<ManutencaoAgendadaEntity>()
                            select new ManutencaoAgendadaBO
                            {
                                DataPrevista = manutencaoAgendada.DataPrevista,
                                DataRealizada = manutencaoAgendada.DataRealizada,
                                HorimetroPrevisto = manutencaoAgendada.HorimetroPrevisto,
                                HorimetroRealizado = manutencaoAgendada.HorimetroRealizado,
                                Id = manutencaoAgendada.Id,
                                IdItemDeImobilizado = manutencaoAgendada.IdItemDeImobilizado,
                                IdRegra = manutencaoAgendada.IdRegra,
                                IdTipoDeManutencao = manutencaoAgendada.IdTipoDeManutencao,
                                KmPrevisto = manutencaoAgendada.KmPrevisto,
                                KmRealizado = manutencaoAgendada.KmRealizado,
                                Observacoes = manutencaoAgendada.Observacoes,
                                TimeStamp = manutencaoAgendada.TimeStamp,
                                TipoDeCiclo = manutencaoAgendada.TipoDeCiclo,
                            };
                return query;
            }
        }

        public ManutencaoAgendadaBO ConsultaManutencao(int idManutencao)
        {
            // Returns null when no row has that Id.
            return QueryManutencoesAgendadas.FirstOrDefault(m => m.Id == idManutencao);
        }

        public int ConsultaUltimoId()
        {
            int id;
            // Max over an empty table throws, so an empty table yields 0; because every exception
            // is caught, any other failure also yields 0.
            try
            {
                id = Db.GetTable<ManutencaoAgendadaEntity>().Select(m => m.Id).Max();
            }
            catch (Exception)
            {
                id = 0;
            }

            return id;
        }
        public void SalvaManutencoes(IEnumerable<ManutencaoAgendadaBO> manutencoes)
        {
            var table = Db.GetTable<ManutencaoAgendadaEntity>();
            // Only positive Ids are looked up, with all their stored rows loaded in one query and
            // keyed by Id; the query is skipped when there are none.
            var idsManutencoes = manutencoes.Where(m => m.Id > 0).Select(m => m.Id).ToList();
            Dictionary<int, ManutencaoAgendadaEntity> manutencoesDictionary = idsManutencoes.Any() 
                ? table.Cast<ManutencaoAgendadaEntity>().Where(m => idsManutencoes.Contains(m.Id)).ToDictionary(m => m.Id) 
                : new Dictionary<int, ManutencaoAgendadaEntity>();
            foreach (var manutencao in manutencoes)
            {
                // Id 0, a negative Id and an Id with no stored row all become inserts. For
                // example, Ids 0, 5 and 9 with only row 5 stored insert two rows and update row 5.
                // A new row never takes the BO's Id, because adapta does not copy it.
                if (manutencao.Id == 0 || !manutencoesDictionary.ContainsKey(manutencao.Id))
                {
                    var entity = new ManutencaoAgendadaEntity();
                    adapta(manutencao, entity);
                    entity.PropertyChanged += manutencao.EntityChanged;
                    table.InsertOnSubmit(entity);
                }
                else
                {
                    var entity = manutencoesDictionary[manutencao.Id];
                    adapta(manutencao, entity);
                    entity.PropertyChanged += manutencao.EntityChanged;
                }
            }
        }

        public void SalvaManutencao(ManutencaoAgendadaBO manutencao)
        {
            if (manutencao.Id == 0)
            {
                var entity = new ManutencaoAgendadaEntity();
                adapta(manutencao, entity);
                entity.PropertyChanged += manutencao.EntityChanged;
                Db.GetTable<ManutencaoAgendadaEntity>().InsertOnSubmit(entity);
            }
            else
            {
                // Unlike SalvaManutencoes, a nonzero Id with no stored row throws here instead of
                // being inserted.
                var entity = Db.GetTable<ManutencaoAgendadaEntity>().Cast<ManutencaoAgendadaEntity>().Where(m => m.Id == manutencao.Id).FirstOrDefault();
                if(entity == null)
                    throw new Exception("Manutenção não encontrada!");
                adapta(manutencao, entity);
                entity.PropertyChanged += manutencao.EntityChanged;
            }
        }

        public void ExcluiManutencoes(IEnumerable<int> idsManutencoes)
        {
            var manutencoesParaExcluir = Db.GetTable<ManutencaoAgendadaEntity>().Cast<ManutencaoAgendadaEntity>().Where(m => idsManutencoes.Contains(m.Id)).ToList();
            // Duplicate Ids make the counts differ, so [3, 3] throws even though row 3 exists. An
            // empty list passes and deletes nothing.
            if(manutencoesParaExcluir.Count != idsManutencoes.Count())
                throw new Exception("Manutenções não encontradas!");
            Db.GetTable<ManutencaoAgendadaEntity>().DeleteAllOnSubmit(manutencoesParaExcluir);
        }

        /// <summary>
        /// Copies every field except Id; TimeStamp is handed to Copia from the base class instead
        /// of being assigned.
        /// </summary>
        private void adapta(ManutencaoAgendadaBO bo, ManutencaoAgendadaEntity entity)
        {
            entity.DataPrevista = bo.DataPrevista;
            entity.DataRealizada = bo.DataRealizada;
            entity.HorimetroPrevisto = bo.HorimetroPrevisto;
            entity.HorimetroRealizado = bo.HorimetroRealizado;
            entity.IdItemDeImobilizado = bo.IdItemDeImobilizado;
            entity.IdRegra = bo.IdRegra;
            entity.IdTipoDeManutencao = bo.IdTipoDeManutencao;
            entity.KmPrevisto = bo.KmPrevisto;
            entity.KmRealizado = bo.KmRealizado;
            entity.Observacoes = bo.Observacoes;
            entity.TipoDeCiclo = bo.TipoDeCiclo;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
