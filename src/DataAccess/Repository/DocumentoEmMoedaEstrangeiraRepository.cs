/*
 * Stores and retrieves foreign-currency documents: it maps database entity rows to business
 * objects for reading, and copies business objects onto new or loaded entities for writing. Reads
 * go through QueryDocumentos, a composable projection that the query methods filter before
 * running. Salva and Exclui only queue inserts, updates and deletes on the shared Db context.
 * Nothing in this class submits those changes, so the caller must submit them. The private adapta
 * method is the single place that maps every field from the business object to the entity.
 */
using DataAccess.Entity;
using Domain;
using Domain.entity;
using Domain.Financeiro;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DataAccess.Repository
{
    public class DocumentoEmMoedaEstrangeiraRepository : RepositoryBase, IDocumentoEmMoedaEstrangeiraRepository
    {
        /// <summary>
        /// Each get builds a fresh query, and it stays an IQueryable, so a caller's Where is added
        /// to the same database query rather than run in memory. The returned business objects are
        /// plain copies, not tracked entities, so editing one changes nothing until it is passed to
        /// Salva.
        /// </summary>
        public IQueryable<DocumentoEmMoedaEstrangeiraBO> QueryDocumentos
        {
            get
            {
                var queryCte = Db.GetTable<DocumentoEmMoedaEstrangeiraEntity>();

                return queryCte.Select(documento => new DocumentoEmMoedaEstrangeiraBO
                {
                    DataDoCambioFinal = documento.DataDoCambioFinal,
                    DataDoCambioInicial = documento.DataDoCambioInicial,
                    Id = documento.Id,
                    IdDocumento = documento.IdDocumento,
                    IdMoeda = documento.IdMoeda,
                    IdSituacaoDoCambio = documento.IdSituacaoDoCambio,
                    TaxaDeCambioFinal = documento.TaxaDeCambioFinal,
                    TaxaDeCambioInicial = documento.TaxaDeCambioInicial,
                    TimeStamp = documento.TimeStamp,
                    TipoDeDocumento = documento.TipoDeDocumento,
                    ValorDaVariacaoCambialDoPrincipal = documento.ValorDaVariacaoCambialDoPrincipal,
                    ValorDaVariacaoCambialDosJuros = documento.ValorDaVariacaoCambialDosJuros,
                    ValorDaVariacaoCambialTotal = documento.ValorDaVariacaoCambialTotal,
                    ValorDosJuros = documento.ValorDosJuros,
                    ValorDosJurosAoCambioFinal = documento.ValorDosJurosAoCambioFinal,
                    ValorDosJurosAoCambioInicial = documento.ValorDosJurosAoCambioInicial,
                    ValorPrincipal = documento.ValorPrincipal,
                    ValorPrincipalAoCambioFinal = documento.ValorPrincipalAoCambioFinal,
                    ValorPrincipalAoCambioInicial = documento.ValorPrincipalAoCambioInicial,
                    ValorTotal = documento.ValorTotal,
                    ValorTotalAoCambioFinal = documento.ValorTotalAoCambioFinal,
                    ValorTotalAoCambioInicial = documento.ValorTotalAoCambioInicial
                });
            }
        }

        public DocumentoEmMoedaEstrangeiraBO Consulta(string tipoDeDocumento, int idDocumento)
        {
            // A type and document id pair is looked up as if it names one row. If several rows
            // match, only the first is returned. If none match, the result is null.
            var queryDocumentos = QueryDocumentos.Where(documento => documento.TipoDeDocumento == tipoDeDocumento && documento.IdDocumento == idDocumento);

            return queryDocumentos.FirstOrDefault();
        }

        public List<DocumentoEmMoedaEstrangeiraBO> Lista(IEnumerable<int> ids)
        {
            // Contains over the id list is turned into an IN filter on Id. An empty list matches
            // nothing and returns an empty list.
            var queryDocumentos = QueryDocumentos.Where(documento => ids.Contains(documento.Id));

            return queryDocumentos.ToList();
        }

        public List<DocumentoEmMoedaEstrangeiraBO> Lista(string tipoDeDocumento, IEnumerable<int> idsDocumentos)
        {
            // This matches by IdDocumento, the id of the linked document, not by the row's own Id
            // as the overload above does.
            var queryDocumentos = QueryDocumentos.Where(documento => documento.TipoDeDocumento == tipoDeDocumento && idsDocumentos.Contains(documento.IdDocumento));

            return queryDocumentos.ToList();
        }

        public List<DocumentoEmMoedaEstrangeiraBO> Lista(string tipoDeDocumento, int idMoeda, int idSituacaoDoCambio)
        {
            var queryDocumentos = QueryDocumentos.Where(documento => documento.TipoDeDocumento == tipoDeDocumento && documento.IdMoeda == idMoeda && documento.IdSituacaoDoCambio == idSituacaoDoCambio);

            return queryDocumentos.ToList();
        }

        public void Salva(DocumentoEmMoedaEstrangeiraBO documento)
        {
            // An Id of 0 marks a new document. Any other value must already exist, or an exception
            // is thrown.
            if (documento.Id == 0)
            {
                DocumentoEmMoedaEstrangeiraEntity entity = new DocumentoEmMoedaEstrangeiraEntity();
                adapta(documento, entity);
                // The handler is attached after adapta has copied the values, so the business
                // object only hears about entity changes made after the copy.
                entity.PropertyChanged += new PropertyChangedEventHandler(documento.EntityChanged);
                Db.GetTable<DocumentoEmMoedaEstrangeiraEntity>().InsertOnSubmit(entity);
            }
            else
            {
                // The entity is loaded by primary key, so it is tracked by the context and the
                // values adapta assigns become a queued update.
                var queryCte = Db.GetTable<DocumentoEmMoedaEstrangeiraEntity>().Cast<DocumentoEmMoedaEstrangeiraEntity>();
                var queryModificado = queryCte.Where(d => d.Id == documento.Id);
                var entity = queryModificado.FirstOrDefault();
                if (entity == null) throw new Exception(string.Format("Documento em moeda estrangeira {0} não encontrado!", documento.Id));

                adapta(documento, entity);
                entity.PropertyChanged += new PropertyChangedEventHandler(documento.EntityChanged);
            }
        }

        public void Salva(IEnumerable<DocumentoEmMoedaEstrangeiraBO> documentos)
        {
            var queryCte = Db.GetTable<DocumentoEmMoedaEstrangeiraEntity>();

            // Only positive ids are looked up. A document with a negative Id still takes the
            // update branch, is never in the dictionary, and makes the method throw.
            var idsDocumentos = documentos.Where(d => d.Id > 0).Select(d => d.Id).ToList();
            // When every document is new, the lookup query is skipped. All existing rows are
            // fetched in one query instead of one per document. For example, ids 5 and 9 give a
            // two-entry dictionary keyed by Id.
            var dicionarioCte = idsDocumentos.Any() ? queryCte.Cast<DocumentoEmMoedaEstrangeiraEntity>().Where(d => idsDocumentos.Contains(d.Id)).ToDictionary(d => d.Id) : new Dictionary<int, DocumentoEmMoedaEstrangeiraEntity>();

            // The loop may throw partway through. Inserts and updates already queued for earlier
            // documents then stay pending in the context.
            foreach (var documento in documentos)
            {
                if (documento.Id == 0)
                {
                    DocumentoEmMoedaEstrangeiraEntity entity = new DocumentoEmMoedaEstrangeiraEntity();
                    adapta(documento, entity);
                    entity.PropertyChanged += new PropertyChangedEventHandler(documento.EntityChanged);
                    queryCte.InsertOnSubmit(entity);
                }
                else
                {
                    // A missing id is handled the same way as in the single-document Salva. The
                    // whole batch stops at the first document that is not found.
                    var entity = dicionarioCte.ContainsKey(documento.Id) ? dicionarioCte[documento.Id] : null;
                    if (entity == null) throw new Exception(string.Format("Documento em moeda estrangeira {0} não encontrado!", documento.Id));

                    adapta(documento, entity);
                    entity.PropertyChanged += new PropertyChangedEventHandler(documento.EntityChanged);
                }
            }
        }

        public void Exclui(string tipoDeDocumento, int idDocumento)
        {
            var queryCte = Db.GetTable<DocumentoEmMoedaEstrangeiraEntity>().Cast<DocumentoEmMoedaEstrangeiraEntity>();
            var queryDocumentos = queryCte.Where(d => d.TipoDeDocumento == tipoDeDocumento && d.IdDocumento == idDocumento);
            var documento = queryDocumentos.FirstOrDefault();
            // Deleting a document that does not exist does nothing. If several rows match, only
            // the first one is queued for deletion.
            if (documento == null) return;

            Db.GetTable<DocumentoEmMoedaEstrangeiraEntity>().DeleteOnSubmit(documento);
        }

        public void Exclui(string tipoDeDocumento, IEnumerable<int> idsDocumentos)
        {
            var queryCte = Db.GetTable<DocumentoEmMoedaEstrangeiraEntity>().Cast<DocumentoEmMoedaEstrangeiraEntity>();
            var queryDocumentos = queryCte.Where(d => d.TipoDeDocumento == tipoDeDocumento && idsDocumentos.Contains(d.IdDocumento));
            // Unlike the single-document overload, every matching row is deleted. An empty id list
            // queues no deletes.
            var documentos = queryDocumentos.ToList();

            Db.GetTable<DocumentoEmMoedaEstrangeiraEntity>().DeleteAllOnSubmit(documentos);
        }

        /// <summary>
        /// The Id is copied too. A new entity therefore starts with Id 0, and a loaded entity is
        /// given back its own key.
        /// </summary>
        private void adapta(DocumentoEmMoedaEstrangeiraBO bo, DocumentoEmMoedaEstrangeiraEntity entity)
        {
            entity.Id = bo.Id;
            entity.DataDoCambioFinal = bo.DataDoCambioFinal;
            entity.DataDoCambioInicial = bo.DataDoCambioInicial;
            entity.IdDocumento = bo.IdDocumento;
            entity.IdMoeda = bo.IdMoeda;
            entity.TaxaDeCambioFinal = bo.TaxaDeCambioFinal;
            entity.TaxaDeCambioInicial = bo.TaxaDeCambioInicial;
            entity.TipoDeDocumento = bo.TipoDeDocumento;
            entity.ValorDaVariacaoCambialDoPrincipal = bo.ValorDaVariacaoCambialDoPrincipal;
            entity.ValorDaVariacaoCambialDosJuros = bo.ValorDaVariacaoCambialDosJuros;
            entity.ValorDaVariacaoCambialTotal = bo.ValorDaVariacaoCambialTotal;
            entity.ValorDosJuros = bo.ValorDosJuros;
            entity.ValorDosJurosAoCambioFinal = bo.ValorDosJurosAoCambioFinal;
            entity.ValorDosJurosAoCambioInicial = bo.ValorDosJurosAoCambioInicial;
            entity.ValorPrincipal = bo.ValorPrincipal;
            entity.ValorPrincipalAoCambioFinal = bo.ValorPrincipalAoCambioFinal;
            entity.ValorPrincipalAoCambioInicial = bo.ValorPrincipalAoCambioInicial;
            entity.ValorTotal = bo.ValorTotal;
            entity.ValorTotalAoCambioFinal = bo.ValorTotalAoCambioFinal;
            entity.ValorTotalAoCambioInicial = bo.ValorTotalAoCambioInicial;
            entity.IdSituacaoDoCambio = bo.IdSituacaoDoCambio;
            // TimeStamp is the only field not assigned directly. It is passed to the base class's
            // Copia together with the entity's current value.
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
