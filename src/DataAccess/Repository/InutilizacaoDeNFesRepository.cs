/*
 * Converts between InutilizacaoDeNFesEntity rows in RepositoryBase's Db and InutilizacaoDeNFesBO
 * objects. QueryInutilizacoes and ConsultaInutilizacao read through a projection.
 * SalvaInutilizacao and ExcluiInutilizacao only queue an insert, update or delete, which takes
 * effect when the caller submits changes on Db. ArquivoXml is handled apart from the other fields:
 * it is never read here, and it is written only when the BO supplies it.
 */
using System;
using System.Linq;
using Domain.interfaces;
using System.Linq.Expressions;
using DataAccess.Entity;
using Domain.Vendas;
using Domain.entity;

namespace DataAccess.Repository
{
    public class InutilizacaoDeNFesRepository : RepositoryBase , IInutilizacaoDeNFesRepository
    {
        #region IInutilizacaoDeNFesRepository Members

        /// <summary>
        /// ArquivoXml is left out of this projection, so BOs from this query are not given the
        /// stored XML.
        /// </summary>
        public IQueryable<InutilizacaoDeNFesBO> QueryInutilizacoes
        {
            get 
            {
                return from inutilizacao in Db.GetTable<InutilizacaoDeNFesEntity>()
                       select new InutilizacaoDeNFesBO
                       {
                           Data = inutilizacao.Data,
                           Id = inutilizacao.Id, 
                           IdInscricaoEstadual = inutilizacao.IdInscricaoEstadual, 
                           Justificativa = inutilizacao.Justificativa, 
                           ModeloNFe = inutilizacao.ModeloNFe, 
                           NumeroFinalNFe = inutilizacao.NumeroFinalNFe,
                           NumeroInicialNFe = inutilizacao.NumeroInicialNFe,
                           SerieNFe = inutilizacao.SerieNFe, 
                           Situacao = inutilizacao.Situacao, 
                           TimeStamp = inutilizacao.TimeStamp
                       };
            }
        }

        public InutilizacaoDeNFesBO ConsultaInutilizacao(int idInutilizacao)
        {
            // Returns null when no record has this Id.
            return this.QueryInutilizacoes.FirstOrDefault(a => a.Id == idInutilizacao);
        }

        public void SalvaInutilizacao(InutilizacaoDeNFesBO inutilizacao)
        {
            // An Id of 0 means a new record. The early return keeps the insert path from reaching
            // the update path below.
            if (inutilizacao.Id == 0)
            {
                InutilizacaoDeNFesEntity newEntity = new InutilizacaoDeNFesEntity();
                adapta(inutilizacao, newEntity);
                // The handler is subscribed once the values are copied, so only later changes to
                // the entity reach the BO's handler.
                newEntity.PropertyChanged += inutilizacao.EntityChanged;
                Db.GetTable<InutilizacaoDeNFesEntity>().InsertOnSubmit(newEntity);
                return;
            }
            InutilizacaoDeNFesEntity entity = Db.GetTable<InutilizacaoDeNFesEntity>().Cast<InutilizacaoDeNFesEntity>().Where(i => i.Id == inutilizacao.Id).FirstOrDefault();
            // A nonzero Id that matches no row is an error, not a silent insert.
            if (entity == null) throw new Exception("Registro da inutilização não encontrado!");
            adapta(inutilizacao, entity);
            entity.PropertyChanged += inutilizacao.EntityChanged;
        }

        public void ExcluiInutilizacao(int idInutilizacao)
        {
            // Throws when the Id is unknown. Otherwise the row is only marked for deletion until
            // changes are submitted.
            InutilizacaoDeNFesEntity entity = Db.GetTable<InutilizacaoDeNFesEntity>().Cast<InutilizacaoDeNFesEntity>().Where(a => a.Id == idInutilizacao).FirstOrDefault();
            if (entity == null) throw new Exception("Registro da inutilização não encontrado!");
            Db.GetTable<InutilizacaoDeNFesEntity>().DeleteOnSubmit(entity);
        }

        #endregion

        /// <summary>
        /// Copies every field except Id, which stays as the entity's default or its existing key.
        /// </summary>
        private void adapta(InutilizacaoDeNFesBO bo, InutilizacaoDeNFesEntity entity)
        {
            entity.Data = bo.Data;
            entity.IdInscricaoEstadual = bo.IdInscricaoEstadual;
            entity.Justificativa = bo.Justificativa;
            entity.ModeloNFe = bo.ModeloNFe;
            entity.NumeroFinalNFe = bo.NumeroFinalNFe;
            entity.NumeroInicialNFe = bo.NumeroInicialNFe;
            entity.SerieNFe = bo.SerieNFe;
            entity.Situacao = bo.Situacao;
            // A null ArquivoXml leaves the entity's stored XML unchanged instead of clearing it.
            // This matters because BOs read through QueryInutilizacoes are not given the XML.
            if(bo.ArquivoXml != null)
                entity.ArquivoXml = bo.ArquivoXml;
            // TimeStamp goes through the base Copia helper instead of a plain assignment.
            Copia(bo.TimeStamp, entity.TimeStamp);
        }

    }
}
