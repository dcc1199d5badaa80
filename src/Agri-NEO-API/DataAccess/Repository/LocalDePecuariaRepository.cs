/*
 * Maps livestock-location rows between the LocalDePecuariaEntity table and LocalDePecuariaBO
 * objects, reading through a projection query and writing through the shared Db context. Salva and
 * Exclui only queue inserts, updates or deletes on that context, and nothing reaches the database
 * until a caller submits the context's changes. adapta is the one place where BO fields are copied
 * onto an entity, so the insert and update paths stay in step.
 */
using DataAccess.Entity;
using Domain.interfaces;
using Domain.Pecuaria;
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Infra.PartidaPar.Constantes;
using static Infra.Constants.Constants;
using Infra.PartidaPar.Constantes.Enums;
using System.Data.Linq.SqlClient;
using DataAccess.Cache;

namespace DataAccess.Repository
{
    public partial class LocalDePecuariaRepository : RepositoryBase, ILocalDePecuariaRepository
    {
        public LocalDePecuariaRepository()
        {

        }

        /// <summary>
        /// The projection is built fresh on each access and stays an unexecuted query, so the
        /// filter in Consulta is applied to it before it runs.
        /// </summary>
        private IQueryable<LocalDePecuariaBO> QueryLocaisBO
        {
            get
            {
                return from local in Db.GetTable<LocalDePecuariaEntity>()
                       select new LocalDePecuariaBO
                       {
                           Ativo = local.Ativo,
                           Capacidade = local.Capacidade,
                           Id = local.Id,
                           IdEmpresa = local.IdEmpresa,
                           IdItemDeEstoque = local.IdItemDeEstoque,
                           IdUnidadeDeMedidaDaCapacidade = local.IdUnidadeDeMedidaDaCapacidade,
                           IdUnidadeDeNegocio = local.IdUnidadeDeNegocio,
                           Nome = local.Nome,
                           TimeStamp = local.TimeStamp,
                       };
            }
        }

        public List<LocalDePecuariaDTO> ListaLocais()
        {
            return QueryLocaisDTO.ToList();
        }

        public LocalDePecuariaDTO ConsultaLocal(int idLocal)
        {
            return QueryLocaisDTO.FirstOrDefault(l => l.Id == idLocal);
        }

        public LocalDePecuariaBO Consulta(int idLocal)
        {
            return QueryLocaisBO.FirstOrDefault(l => l.Id == idLocal);
        }

        /// <summary>
        /// An Id of 0 marks a new location, and any other Id must already exist or an exception is
        /// thrown. Subscribing EntityChanged lets the BO receive the entity's PropertyChanged
        /// notifications.
        /// </summary>
        public void Salva(LocalDePecuariaBO local)
        {
            if (local.Id == 0)
            {
                LocalDePecuariaEntity nova = new LocalDePecuariaEntity();
                adapta(local, nova);
                Db.GetTable<LocalDePecuariaEntity>().InsertOnSubmit(nova);
                nova.PropertyChanged += local.EntityChanged;
            }
            else
            {
                LocalDePecuariaEntity antiga = Db.GetTable<LocalDePecuariaEntity>().Cast<LocalDePecuariaEntity>().Where(t => t.Id == local.Id).FirstOrDefault();
                if (antiga == null) throw new Exception(string.Format("Local {0} não cadastrado!", local.Id));
                adapta(local, antiga);
                antiga.PropertyChanged += local.EntityChanged;
            }
        }

        /// <summary>
        /// Throws when the Id is not found; otherwise it only marks the row for deletion on the
        /// next submit.
        /// </summary>
        public void Exclui(int idLocal)
        {
            LocalDePecuariaEntity existente = Db.GetTable<LocalDePecuariaEntity>().Cast<LocalDePecuariaEntity>().Where(t => t.Id == idLocal).FirstOrDefault();
            if (existente == null) throw new Exception(string.Format("Local {0} não cadastrado!", idLocal));
            Db.GetTable<LocalDePecuariaEntity>().DeleteOnSubmit(existente);
        }

        /// <summary>
        /// Copies every mapped field, Id included, so an updated entity keeps its key; the
        /// timestamp goes through Copia rather than plain assignment.
        /// </summary>
        private void adapta(LocalDePecuariaBO dto, LocalDePecuariaEntity entity)
        {
            entity.Ativo = dto.Ativo;
            entity.Capacidade = dto.Capacidade;
            entity.Id = dto.Id;
            entity.IdEmpresa = dto.IdEmpresa;
            entity.IdItemDeEstoque = dto.IdItemDeEstoque;
            entity.IdUnidadeDeNegocio = dto.IdUnidadeDeNegocio;
            entity.IdUnidadeDeMedidaDaCapacidade = dto.IdUnidadeDeMedidaDaCapacidade;
            entity.Nome = dto.Nome;
            Copia(dto.TimeStamp, entity.TimeStamp);
        }
    }
}
