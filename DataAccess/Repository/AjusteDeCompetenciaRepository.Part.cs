/*
 * Turns a query of adjustment entities into a list of AjusteDeCompetenciaDTO, copying every column
 * one to one with no conversion or defaults.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Repository
{
    public partial class AjusteDeCompetenciaRepository
    {
        /// <summary>
        /// Nothing runs until ToList, and the Select stays inside the IQueryable, so a LINQ
        /// provider reads only these columns. An empty query gives an empty list.
        /// </summary>
        private List<AjusteDeCompetenciaDTO> montaAjustes(IQueryable<AjusteDeCompetenciaEntity> query)
        {
            return query.Select(ajuste => new AjusteDeCompetenciaDTO
            {
                DataDeReferenciaAjustada = ajuste.DataDeReferenciaAjustada,
                DataDeReferenciaOriginal = ajuste.DataDeReferenciaOriginal,
                Id = ajuste.Id,
                IdContaContabil = ajuste.IdContaContabil,
                IdEmpresa = ajuste.IdEmpresa,
                IdLancamento = ajuste.IdLancamento,
                IdUnidadeDeNegocio = ajuste.IdUnidadeDeNegocio,
                NumeroDocumento = ajuste.NumeroDocumento,
                Observacoes = ajuste.Observacoes,
                TimeStamp = ajuste.TimeStamp,
                Valor = ajuste.Valor
            }).ToList();
        }
    }
}
