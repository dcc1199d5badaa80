/*
 * Reads foreign-currency data for a document, meaning its principal, interest and totals at the
 * initial and final exchange rates and the exchange variation between them. Records are found by
 * the document's type together with its Id. QueryDocumentos projects every stored row into a DTO,
 * and the two public methods filter it and then run it.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System.Collections.Generic;
using System.Linq;
using Constants.VO;

namespace DataAccess.Reader
{
    /// <summary>
    /// Has no state of its own; each call builds a new query on the Db provided by BasicReader.
    /// </summary>
    public class DocumentoEmMoedaEstrangeiraReader : BasicReader
    {
        /// <summary>
        /// Private and deferred; SituacaoDoCambio is turned from the stored IdSituacaoDoCambio into
        /// a status object through SituacaoDeCambioVO.Situacao.
        /// </summary>
        IQueryable<DocumentoEmMoedaEstrangeiraDTO> QueryDocumentos
        {
            get
            {
                var query = Db.GetTable<DocumentoEmMoedaEstrangeiraEntity>().Select(d => new DocumentoEmMoedaEstrangeiraDTO
                {
                    Id = d.Id,
                    TimeStamp = d.TimeStamp,
                    IdMoeda = d.IdMoeda,
                    DataDoCambioFinal = d.DataDoCambioFinal,
                    DataDoCambioInicial = d.DataDoCambioInicial,
                    IdDocumento = d.IdDocumento,
                    TaxaDeCambioFinal = d.TaxaDeCambioFinal,
                    TaxaDeCambioInicial = d.TaxaDeCambioInicial,
                    TipoDeDocumento = d.TipoDeDocumento,
                    ValorDaVariacaoCambialDoPrincipal = d.ValorDaVariacaoCambialDoPrincipal,
                    ValorDaVariacaoCambialDosJuros = d.ValorDaVariacaoCambialDosJuros,
                    ValorDaVariacaoCambialTotal = d.ValorDaVariacaoCambialTotal,
                    ValorDosJuros = d.ValorDosJuros,
                    ValorDosJurosAoCambioFinal = d.ValorDosJurosAoCambioFinal,
                    ValorDosJurosAoCambioInicial = d.ValorDosJurosAoCambioInicial,
                    ValorPrincipal = d.ValorPrincipal,
                    ValorPrincipalAoCambioFinal = d.ValorPrincipalAoCambioFinal,
                    ValorPrincipalAoCambioInicial = d.ValorPrincipalAoCambioInicial,
                    ValorTotal = d.ValorTotal,
                    ValorTotalAoCambioFinal = d.ValorTotalAoCambioFinal,
                    ValorTotalAoCambioInicial = d.ValorTotalAoCambioInicial,
                    SituacaoDoCambio = SituacaoDeCambioVO.Situacao(d.IdSituacaoDoCambio)
                });

                return query;
            }
        }
        /// <summary>
        /// A document is identified by its type and Id together, because the same IdDocumento can
        /// occur under different types. Returns null when no record matches.
        /// </summary>
        public DocumentoEmMoedaEstrangeiraDTO ConsultaDocumento(string tipoDeDocumento, int idDocumento)
        {
            var query = QueryDocumentos.Where(d => d.TipoDeDocumento == tipoDeDocumento && d.IdDocumento == idDocumento);
            return query.FirstOrDefault();
        }
        
        /// <summary>
        /// Matches every Id in idsDocumentos under one type in a single query. An empty Id list
        /// gives an empty result, and rows come back in no set order.
        /// </summary>
        public List<DocumentoEmMoedaEstrangeiraDTO> ListaDocumentos(string tipoDeDocumento, IEnumerable<int> idsDocumentos)
        {
            var query = QueryDocumentos.Where(documento => documento.TipoDeDocumento == tipoDeDocumento && idsDocumentos.Contains(documento.IdDocumento));
            return query.ToList();
        }
    }
}
