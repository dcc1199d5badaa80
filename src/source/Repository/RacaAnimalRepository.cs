/*
 * Lists, looks up, saves and deletes animal breeds through the Db context. Two projections of the
 * breed table give the same Id, Nome and TimeStamp fields, one as DTOs for lists and lookups and
 * one as BOs for Consulta. SalvaRaca and ExcluiRaca submit their changes immediately. After a
 * save, the DTO receives the key and timestamp the database produced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.entity;
using Domain.interfaces;
using Domain.Pecuaria;
using DataTransfer.DTO;

namespace DataAccess.Repository
{
    public class RacaAnimalRepository : RepositoryBase, IRacaAnimalRepository
    {
        private IQueryable<RacaAnimalDTO> QueryRacaAnimaisDTO
        {
            get
            {
                // The projection stays an IQueryable, so the Id filter in ConsultaRacaDTO becomes
                // part of the database query.
                var query = from raca in Db.GetTable<RacaAnimalEntity>()
                            select new RacaAnimalDTO
                            {
                                Id = raca.Id,
                                Nome = raca.Nome,
                                TimeStamp = raca.TimeStamp
                            };
                return query;
            }
        }

        private IQueryable<RacaAnimalBO> QueryRacasAnimaisBO
        {
            get
            {
                var query = from raca in Db.GetTable<RacaAnimalEntity>()
                            select new RacaAnimalBO
                            {
                                Id = raca.Id,
                                Nome = raca.Nome,
                                TimeStamp = raca.TimeStamp
                            };
                return query;
            }
        }

        public List<RacaAnimalDTO> ListaRacas()
        {
            return QueryRacaAnimaisDTO.ToList();
        }

        public RacaAnimalDTO ConsultaRacaDTO(int idRaca)
        {
            return QueryRacaAnimaisDTO.FirstOrDefault(l => l.Id == idRaca);
        }

        public RacaAnimalBO Consulta(int idRaca)
        {
            return QueryRacasAnimaisBO.FirstOrDefault(l => l.Id == idRaca);

        }

        public void SalvaRaca(RacaAnimalDTO raca)
        {
            try
            {
                if (raca.Id == 0)
                {
                    var ent = new RacaAnimalEntity();
                    adapta(raca, ent);
                    Db.GetTable<RacaAnimalEntity>().InsertOnSubmit(ent);
                    // Submitting before reading ent.Id and ent.TimeStamp is what lets the DTO
                    // receive the values the database generated.
                    Db.SubmitChanges();
                    raca.Id = ent.Id;
                    raca.TimeStamp = ent.TimeStamp;
                }
                else
                {
                    // A missing row throws inside the try; its message, for example "Raça 7 não
                    // cadastrada!", uppercases without "_UK" and so is rethrown unchanged.
                    var ent = Db.GetTable<RacaAnimalEntity>().Cast<RacaAnimalEntity>().Where(t => t.Id == raca.Id).FirstOrDefault();
                    if (ent == null) throw new Exception($"Raça {raca.Id} não cadastrada!");
                    adapta(raca, ent);
                    Db.SubmitChanges();
                    raca.TimeStamp = ent.TimeStamp;
                }
            }
            catch (Exception ex)
            {
                // Any error whose message contains "_uk" in any letter case is replaced with the
                // single "already registered" message, and the original exception is dropped.
                if (ex.Message.ToUpper().Contains("_UK"))
                    throw new Exception("Raça já cadastrada!");
                throw;
            }
        }

        public void ExcluiRaca(int idRaca)
        {
            var ent = Db.GetTable<RacaAnimalEntity>().Cast<RacaAnimalEntity>().Where(r => r.Id == idRaca).FirstOrDefault();
            // Deleting an unknown id throws instead of doing nothing.
            if (ent == null) throw new Exception($"Raça {idRaca} não cadastrada!");
            Db.GetTable<RacaAnimalEntity>().DeleteOnSubmit(ent);
            Db.SubmitChanges();
        }

        private void adapta(RacaAnimalDTO dto, RacaAnimalEntity entity)
        {
            // On insert dto.Id is 0, so the entity starts with Id 0 until the submit.
            entity.Id = dto.Id;
            entity.Nome = dto.Nome;
            Copia(dto.TimeStamp, entity.TimeStamp);
        }
    }
}
