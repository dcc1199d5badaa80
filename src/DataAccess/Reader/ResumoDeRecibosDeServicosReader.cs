/*
 * Lists one summary per company and per year and month in which that company issued service
 * receipts. Only companies whose ids come from ListaIdsDasEmpresasPermitidas are included, and
 * results are ordered by company id, name, year and month.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using DataAccess.Entity;
using Domain.interfaces;
using DataAccess.Context;

namespace DataAccess.Reader
{
    public class ResumoDeRecibosDeServicosReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Repositorio();

        public List<ResumoDeRecibosDeServicosDTO> ListaResumos()
        {
            // Ids das empresas
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            
            // The inner join drops receipts whose company has no EmpresaEntity row. Grouping on
            // the emission date's year and month means a company with receipts in three different
            // months yields three entries, carrying only the key fields and no totals.
            var linhas = from recibo in Db.GetTable<ReciboDeServicosEntity>()
                         join empresa in Db.GetTable<EmpresaEntity>() on recibo.IdEmpresa equals empresa.Id
                         where idsEmpresas.Contains(recibo.IdEmpresa)
                         group recibo by new { recibo.IdEmpresa, empresa.Nome, recibo.DataDeEmissao.Year, recibo.DataDeEmissao.Month }
                             into grupo
                             orderby grupo.Key.IdEmpresa, grupo.Key.Nome, grupo.Key.Year, grupo.Key.Month
                             select new ResumoDeRecibosDeServicosDTO
                             {
                                 IdEmpresa = grupo.Key.IdEmpresa,
                                 NomeDaEmpresa = grupo.Key.Nome,
                                 Ano = grupo.Key.Year,
                                 Mes = grupo.Key.Month
                             };

            return linhas.ToList();
        }
    }
}
