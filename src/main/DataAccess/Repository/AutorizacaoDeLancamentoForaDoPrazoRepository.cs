/*
 * Reads and saves authorizations for a user to post entries outside the normal period, each with a
 * reference period, a validity period and optional cancellation data. Queries project the entity
 * table straight into business objects, so filters are translated to the database. Saving either
 * queues a new entity or updates the one found by its Uid, copying every field through one mapping
 * method and subscribing the business object to the entity's change notifications. Nothing is
 * written until the caller submits the data context.
 */
using DataAccess.Entity;
using Domain.ContabilidadeGerencial;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DataAccess.Repository
{
    public class AutorizacaoDeLancamentoForaDoPrazoRepository : RepositoryBase, IAutorizacaoDeLancamentoForaDoPrazoRepository
    {
        /// <summary>
        /// Projection into business objects; later Where clauses on its properties still run in the
        /// database.
        /// </summary>
        private IQueryable<AutorizacaoDeLancamentoForaDoPrazoBO> QueryAutorizacoes
        {
            get
            {
                var query = from autorizacao in Db.GetTable<AutorizacaoDeLancamentoForaDoPrazoEntity>()
                            select new AutorizacaoDeLancamentoForaDoPrazoBO()
                            {
                                DataDeReferenciaInicial = autorizacao.DataDeReferenciaInicial,
                                DataDeReferenciaFinal = autorizacao.DataDeReferenciaFinal,
                                DataDeVigenciaInicial = autorizacao.DataDeVigenciaInicial,
                                DataDeVigenciaFinal = autorizacao.DataDeVigenciaFinal,
                                DataEHoraDaCriacao = autorizacao.DataEHoraDaCriacao,
                                DataEHoraDoCancelamento = autorizacao.DataEHoraDoCancelamento,
                                Id = autorizacao.Id,
                                IdUsuario = autorizacao.IdUsuario,
                                IdUsuarioCriador = autorizacao.IdUsuarioCriador,
                                IdUsuarioCancelador = autorizacao.IdUsuarioCancelador,
                                Motivo = autorizacao.Motivo,
                                TimeStamp = autorizacao.TimeStamp,
                                Uid = autorizacao.Uid
                            };
                return query;
            }
        }

        /// <summary>
        /// Returns a user's uncancelled authorizations whose validity period contains today.
        /// </summary>
        public List<AutorizacaoDeLancamentoForaDoPrazoBO> ListaAutorizacoesVigentes(int idUsuario)
        {
            var query = QueryAutorizacoes;
            query = query.Where(a => a.IdUsuario == idUsuario);
            // Both bounds are inclusive, so an authorization valid from today to today is
            // returned.
            query = query.Where(a => a.DataDeVigenciaInicial <= DateTime.Today);
            query = query.Where(a => a.DataDeVigenciaFinal >= DateTime.Today);
            // A null cancellation time is what marks an authorization as still active.
            query = query.Where(a => a.DataEHoraDoCancelamento == null);
            return query.ToList();
        }

        /// <summary>
        /// Fetches the authorizations whose Uid is in the given list; unknown uids are just
        /// skipped.
        /// </summary>
        public List<AutorizacaoDeLancamentoForaDoPrazoBO> ListaAutorizacoesIdentificadas(IEnumerable<string> uidsAutorizacoes)
        {
            // Each string must be a valid Guid, otherwise the Guid constructor throws before any
            // query runs.
            var uids = uidsAutorizacoes.Select(a => new Guid(a)).ToList();
            var query = QueryAutorizacoes;
            return query.Where(a => uids.Contains(a.Uid)).ToList();
        }

        /// <summary>
        /// Id 0 means a new authorization; any other id updates the stored row.
        /// </summary>
        public void Salva(AutorizacaoDeLancamentoForaDoPrazoBO autorizacao)
        {
            if (autorizacao.Id == 0)
            {
                var entity = new AutorizacaoDeLancamentoForaDoPrazoEntity();
                adapta(autorizacao, entity);
                entity.PropertyChanged += new PropertyChangedEventHandler(autorizacao.EntityChanged);
                Db.GetTable<AutorizacaoDeLancamentoForaDoPrazoEntity>().InsertOnSubmit(entity);
            }
            else
            {
                // The existing row is found by Uid, not by Id, so the business object must carry
                // the stored Uid.
                var entity = Db.GetTable<AutorizacaoDeLancamentoForaDoPrazoEntity>()
                               .FirstOrDefault(a => a.Uid == autorizacao.Uid);

                // A nonzero id whose Uid matches no row is an error rather than an insert.
                if (entity == null) throw new Exception("Autorização não encontrada!");
                adapta(autorizacao, entity);
                entity.PropertyChanged += new PropertyChangedEventHandler(autorizacao.EntityChanged);
            }
        }

        /// <summary>
        /// Copies every business field onto the entity, including Id and Uid, so both paths of
        /// Salva write the same set of columns.
        /// </summary>
        private void adapta(AutorizacaoDeLancamentoForaDoPrazoBO bo, AutorizacaoDeLancamentoForaDoPrazoEntity entity)
        {
            entity.DataDeReferenciaFinal = bo.DataDeReferenciaFinal;
            entity.DataDeReferenciaInicial = bo.DataDeReferenciaInicial;
            entity.DataDeVigenciaFinal = bo.DataDeVigenciaFinal;
            entity.DataDeVigenciaInicial = bo.DataDeVigenciaInicial;
            entity.DataEHoraDaCriacao = bo.DataEHoraDaCriacao;
            entity.DataEHoraDoCancelamento = bo.DataEHoraDoCancelamento;
            entity.Id = bo.Id;
            entity.IdUsuario = bo.IdUsuario;
            entity.IdUsuarioCriador = bo.IdUsuarioCriador;
            entity.IdUsuarioCancelador = bo.IdUsuarioCancelador;
            entity.Motivo = bo.Motivo;
            entity.Uid = bo.Uid;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
