/*
 * Maps crop records between the CulturaEntity table and CulturaBO business objects. Reads go
 * through one shared projection query. Salva and Exclui only stage inserts, updates and deletes on
 * the data context, so nothing reaches the database until that context is submitted. Salva uses
 * adapta to push BO values onto the entity, then hooks the entity's change events back to the BO.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using Domain.interfaces;
using Domain.ControleAgricola;
using DataAccess.Entity;
using System;

namespace DataAccess.Repository
{
    public class CulturaRepository : RepositoryBase, ICulturaRepository
    {

        /// <summary>
        /// Deferred projection shared by Lista and Consulta, so both return the same BO shape.
        /// </summary>
        private IQueryable<CulturaBO> QueryCulturasBO
        {
            get
            {
                return
                    from cultura in Db.GetTable<CulturaEntity>()
                    select new CulturaBO
                    {
                        Ativo = cultura.Ativo,
                        Cobertura = cultura.Cobertura,
                        Comercial = cultura.Comercial,
                        FatorDeConversaoBushelSaca = cultura.FatorDeConversaoBushelSaca,
                        Id = cultura.Id,
                        IdContaCmv = cultura.IdContaCmv,
                        IdContaCulturasEmFormacao = cultura.IdContaCulturasEmFormacao,
                        IdContaDeReceita = cultura.IdContaDeReceita,
                        IdUnidadeDeMedida = cultura.IdUnidadeDeMedida,
                        Nome = cultura.Nome,
                        PesoEspecifico = cultura.PesoEspecifico,
                        TimeStamp = cultura.TimeStamp
                    };
            }
        }

        public List<CulturaBO> Lista()
        {
            return QueryCulturasBO.ToList();
        }

        public CulturaBO Consulta(int idCultura)
        {
            // Returns null when no crop has that id.
            return QueryCulturasBO.FirstOrDefault(c => c.Id == idCultura);
        }

        public void Salva(CulturaBO cultura)
        {
            // An Id of 0 marks a crop not yet stored, so a new entity is built and queued for
            // insert; any other Id must already exist in the table.
            if (cultura.Id == 0)
            {
                CulturaEntity entity = new CulturaEntity();
                adapta(cultura, entity);
                // Subscribed only after adapta, so the assignments just made do not fire into the
                // BO; only changes the entity raises later reach cultura.EntityChanged.
                entity.PropertyChanged += cultura.EntityChanged;
                Db.GetTable<CulturaEntity>().InsertOnSubmit(entity);
            }
            else
            {
                CulturaEntity entity = Db.GetTable<CulturaEntity>().Cast<CulturaEntity>().Where(c => c.Id == cultura.Id).FirstOrDefault();
                // Saving a nonzero Id with no matching row fails instead of falling back to an
                // insert.
                if (entity == null) throw new Exception("Cultura não encontrada!");
                adapta(cultura, entity);
                entity.PropertyChanged += cultura.EntityChanged;
            }
        }

        public void Exclui(int idCultura)
        {
            Table<CulturaEntity> table = Db.GetTable<CulturaEntity>();
            CulturaEntity entity = table.Cast<CulturaEntity>().Where(c => c.Id == idCultura).FirstOrDefault();
            // A missing crop throws, with its id in the message, before anything is queued for
            // delete.
            if (entity == null) throw new Exception(string.Format("Cultura {0} não encontrada!", idCultura));
            table.DeleteOnSubmit(entity);
        }

        /// <summary>
        /// Copies each BO field onto the entity, Id included; TimeStamp is not assigned directly
        /// but passed to Copia, BO value first, then entity value.
        /// </summary>
        private void adapta(Domain.ControleAgricola.CulturaBO bo, Entity.CulturaEntity entity)
        {
            entity.Ativo = bo.Ativo;
            entity.Cobertura = bo.Cobertura;
            entity.Comercial = bo.Comercial;
            entity.FatorDeConversaoBushelSaca = bo.FatorDeConversaoBushelSaca;
            entity.Id = bo.Id;
            entity.IdContaCmv = bo.IdContaCmv;
            entity.IdContaCulturasEmFormacao = bo.IdContaCulturasEmFormacao;
            entity.IdContaDeReceita = bo.IdContaDeReceita;
            entity.IdUnidadeDeMedida = bo.IdUnidadeDeMedida;
            entity.Nome = bo.Nome;
            entity.PesoEspecifico = bo.PesoEspecifico;

            Copia(bo.TimeStamp, entity.TimeStamp);
        }

    }
}
