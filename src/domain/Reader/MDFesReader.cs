/*
 * Lists MDF-e summaries that match a filter by emission period, companies and state registrations.
 * ListaMDFes stores the filter and the resolved company ids in fields, then runs the loading steps
 * in sequence: headers, notas fiscais, condutores and traction vehicles. It finishes by calling
 * Normaliza on the accumulated DTO. The steps share state only through the filtro, idsEmpresas and
 * mdfes fields, so filtro and idsEmpresas must be set before carregaMDFes runs.
 */
using DataAccess.Context;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.interfaces;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class MDFesReader : RepositoryBase
    {
        /// <summary>
        /// Used here only to fetch the permitted company ids when the filter allows any company.
        /// </summary>
        private readonly IRepositorio repositorio = new Repositorio();
        /// <summary>
        /// Created once per reader and returned by ListaMDFes, so repeated calls on the same reader
        /// fill and return the same instance.
        /// </summary>
        private readonly MDFesDTO mdfes = new MDFesDTO();
        /// <summary>
        /// Set by ListaMDFes before the loading steps run; carregaMDFes reads its period,
        /// inscription options and ids.
        /// </summary>
        private FiltroDeMDFesDTO filtro;
        private IEnumerable<int> idsEmpresas;

        public MDFesDTO ListaMDFes(FiltroDeMDFesDTO filtro)
        {
            this.filtro = filtro;
            // When IsIncluirQualquerEmpresa is set, the filter's own IdsEmpresas is ignored and
            // the permitted list is used instead, so the query stays limited to companies the
            // repository returns.
            idsEmpresas = filtro.IsIncluirQualquerEmpresa ? repositorio.Empresas.ListaIdsDasEmpresasPermitidas() : filtro.IdsEmpresas;
            carregaMDFes();
            carregaNotasFiscais();
            carregaCondutores();
            carregaVeiculosDeTracao();
            mdfes.Normaliza();
            return mdfes;
        }

        private void carregaMDFes()
        {
            // The inner join with EmpresaEntity adds the company name, and an MDF-e whose company
            // row is missing is excluded. Dates are compared on the date part only and both bounds
            // are inclusive, so an MDF-e emitted at any hour on DataFinal matches. An empty
            // idsEmpresas matches nothing. Inscriptions are filtered only when
            // IsIncluirQualquerInscricao is false.
            mdfes.MDFes = Db.GetTable<MDFeEntity>().Join(Db.GetTable<EmpresaEntity>(), mdfe => mdfe.IdEmpresa, empresa => empresa.Id, (mdfe, empresa) => new { mdfe, empresa })
                                                   .Where(x => x.mdfe.DataDeEmissao.Date >= filtro.Periodo.DataInicial.Date
                                                            && x.mdfe.DataDeEmissao.Date <= filtro.Periodo.DataFinal.Date
                                                            && idsEmpresas.Contains(x.mdfe.IdEmpresa)
                                                            && (filtro.IsIncluirQualquerInscricao || filtro.IdsInscricoes.Contains(x.mdfe.IdInscricaoEstadual)))
                                                   .Select(x => new MDFesDTO.MDFe
                                                   {
                                                       DataDeEmissao = x.mdfe.DataDeEmissao,
                                                       IdEmpresa = x.mdfe.IdEmpresa,
                                                       IdMDFe = x.mdfe.Id,
                                                       NumeroDoManifesto = x.mdfe.NumeroDoManifesto,
                                                       SerieDoManifesto = x.mdfe.SerieDoManifesto,
                                                       SiglaDaUFFim = x.mdfe.SiglaDaUFFim,
                                                       SiglaDaUFInicio = x.mdfe.SiglaDaUFInicio,
                                                       SituacaoMDFe = x.mdfe.SituacaoMDFe,
                                                       InfoEmpresa = new MDFesDTO.Empresa()
                                                       {
                                                           Id = x.mdfe.IdEmpresa,
                                                           Nome = x.empresa.Nome
                                                       }
                                                   })
                                                   .ToList();
        }
    }
}
