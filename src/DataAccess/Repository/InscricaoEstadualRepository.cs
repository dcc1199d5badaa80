/*
 * Maps rows of the InscricaoEstadualEntity table to InscricaoEstadualBO objects for reading, and
 * copies BO values back onto entities to insert, update or delete rows. Reads go through
 * QueryInscricoes, a projection that runs as a database query each time it is enumerated. Lookup
 * by id answers from an in-memory dictionary once CriaPool has filled it, and queries the table
 * otherwise. Salva and Exclui only register changes on the Db context through InsertOnSubmit,
 * DeleteOnSubmit or edits to tracked entities, and nothing here calls SubmitChanges. Neither of
 * them updates the pool.
 */
using DataAccess.Entity;
using Domain.interfaces;
using Domain.Vendas;
using Infra.TypeExtension;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using System.Linq;

namespace DataAccess.Repository
{
    public class InscricaoEstadualRepository : RepositoryBase, IInscricaoEstadualRepository
    {
        /// <summary>
        /// Stays null until CriaPool runs. Once it is set, Consulta(int) answers only from this
        /// snapshot, so rows added, changed or deleted afterwards are not seen by that overload.
        /// </summary>
        private Dictionary<int, InscricaoEstadualBO> pool = null;

        /// <summary>
        /// The projection is deferred. Each enumeration runs a new query and builds new BO
        /// instances, so editing a returned BO never touches a tracked entity; changes go back only
        /// through Salva.
        /// </summary>
        public IQueryable<InscricaoEstadualBO> QueryInscricoes
        {
            get
            {
                return Db
                        .GetTable<InscricaoEstadualEntity>()
                        .Select(inscricao => new InscricaoEstadualBO
                        {
                            Ativa = inscricao.Ativa,
                            Id = inscricao.Id,
                            IdContabilista = inscricao.IdContabilista,
                            IdEmpresa = inscricao.IdEmpresa,
                            IdEndereco = inscricao.IdEndereco,
                            IndicadorAtividadeSped = inscricao.IndicadorAtividadeSped,
                            IsNumeracaoAutomatica = inscricao.IsNumeracaoAutomatica,
                            Nome = inscricao.Nome,
                            Numero = inscricao.Numero,
                            SerieNF = inscricao.SerieNF,
                            TimeStamp = inscricao.TimeStamp,
                            IsEmissaoDeNFeHabilitada = inscricao.IsEmissaoDeNFeHabilitada,
                            AmbienteNFe = inscricao.AmbienteNFe,
                            ModoNFe = inscricao.ModoNFe,
                            DataEHoraContingencia = inscricao.DataEHoraContingencia,
                            PerfilEFD = inscricao.PerfilEFD,
                            PossuiDireitoCreditoIcms = inscricao.PossuiDireitoCreditoIcms,
                            SerieMDFe = inscricao.SerieMDFe,
                            IsNumeracaoAutomaticaMDFe = inscricao.IsNumeracaoAutomaticaMDFe,
                            AmbienteMDFe = inscricao.AmbienteMDFe,
                            SerieCTe = inscricao.SerieCTe,
                            IsNumeracaoAutomaticaCTe = inscricao.IsNumeracaoAutomaticaCTe,
                            AmbienteCTe = inscricao.AmbienteCTe,
                            ModoCTe = inscricao.ModoCTe
                        });
            }
        }

        /// <summary>
        /// Loads the whole table in one query and keys it by Id, switching Consulta(int) from
        /// per-call queries to dictionary lookups.
        /// </summary>
        public void CriaPool()
        {
            pool = QueryInscricoes.ToDictionary(u => u.Id);
        }

        /// <summary>
        /// Both branches return null when the id is absent. The query branch reaches the database
        /// on every call, while the pool branch never does.
        /// </summary>
        public InscricaoEstadualBO Consulta(int idInscricao)
        {
            if (pool == null)
                return QueryInscricoes.FirstOrDefault(u => u.Id == idInscricao);
            else
            {
                // Checked first so that a missing id yields null instead of the
                // KeyNotFoundException the indexer would throw.
                if (!pool.ContainsKey(idInscricao))
                    return null;
                return pool[idInscricao];
            }
        }

        /// <summary>
        /// A null or empty argument returns null without running a query. This overload ignores the
        /// pool even when it is set.
        /// </summary>
        public InscricaoEstadualBO Consulta(string numero)
        {
            if (string.IsNullOrEmpty(numero))
                return null;
            // The comparison uses the value returned by RemoveNonNumericChars, never the raw
            // argument, so the match depends on how Numero is stored.
            var numeroSemFormatacao = numero.RemoveNonNumericChars();
            return QueryInscricoes.FirstOrDefault(i => i.Numero == numeroSemFormatacao);
        }

        public void Salva(InscricaoEstadualBO inscricao)
        {
            // Copies every BO field, Id included, onto the entity, and then hands the TimeStamp
            // pair to Copia.
            void resolvePropriedades(InscricaoEstadualEntity entidade)
            {
                entidade.Id = inscricao.Id;
                entidade.IdContabilista = inscricao.IdContabilista;
                entidade.IdEmpresa = inscricao.IdEmpresa;
                entidade.Nome = inscricao.Nome;
                entidade.Ativa = inscricao.Ativa;
                entidade.Numero = inscricao.Numero;
                entidade.IdEndereco = inscricao.IdEndereco;
                entidade.SerieNF = inscricao.SerieNF;
                entidade.IndicadorAtividadeSped = inscricao.IndicadorAtividadeSped;
                entidade.IsNumeracaoAutomatica = inscricao.IsNumeracaoAutomatica;
                entidade.IsEmissaoDeNFeHabilitada = inscricao.IsEmissaoDeNFeHabilitada;
                entidade.AmbienteNFe = inscricao.AmbienteNFe;
                entidade.ModoNFe = inscricao.ModoNFe;
                entidade.DataEHoraContingencia = inscricao.DataEHoraContingencia;
                entidade.PerfilEFD = inscricao.PerfilEFD;
                entidade.PossuiDireitoCreditoIcms = inscricao.PossuiDireitoCreditoIcms;
                entidade.SerieMDFe = inscricao.SerieMDFe;
                entidade.IsNumeracaoAutomaticaMDFe = inscricao.IsNumeracaoAutomaticaMDFe;
                entidade.AmbienteMDFe = inscricao.AmbienteMDFe;
                entidade.SerieCTe = inscricao.SerieCTe;
                entidade.IsNumeracaoAutomaticaCTe = inscricao.IsNumeracaoAutomaticaCTe;
                entidade.AmbienteCTe = inscricao.AmbienteCTe;
                entidade.ModoCTe = inscricao.ModoCTe;
                Copia(inscricao.TimeStamp, entidade.TimeStamp);
            }

            InscricaoEstadualEntity entity;
            // An Id of 0 marks a new record, so a fresh entity is filled and queued for insertion.
            if (inscricao.Id == 0)
            {
                entity = new InscricaoEstadualEntity();
                resolvePropriedades(entity);
                // Subscribing the BO's EntityChanged to the entity's PropertyChanged passes later
                // changes to the entity's properties on to the BO.
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(inscricao.EntityChanged);
                Db.GetTable<InscricaoEstadualEntity>().InsertOnSubmit(entity);
            }
            else
            {
                // Tenta recuperar uma entidade já existente
                entity = Db.GetTable<InscricaoEstadualEntity>().Cast<InscricaoEstadualEntity>().Where(i => i.Id == inscricao.Id).FirstOrDefault();
                // A non-zero Id with no matching row throws instead of falling back to an insert.
                if (entity == null)
                    throw new System.Exception("Inscrição estadual não encontrada!");
                resolvePropriedades(entity);
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(inscricao.EntityChanged);
            }
        }

        /// <summary>
        /// Throws when no row has this id. Otherwise it queues the deletion, which takes effect
        /// only when the context is submitted, and leaves any pool entry in place.
        /// </summary>
        public void Exclui(int id)
        {
            // Tenta recuperar
            var entity = Db.GetTable<InscricaoEstadualEntity>().Cast<InscricaoEstadualEntity>().Where(i => i.Id == id).FirstOrDefault();
            if (entity == null)
                throw new System.Exception("Inscrição estadual não encontrada!");
            Db.GetTable<InscricaoEstadualEntity>().DeleteOnSubmit(entity);
        }
    }
}
