/*
 * Lists, for each permitted company, the year and month pairs in which it issued service invoices.
 * The ids of the companies the repository allows are fetched first and used to filter a join of
 * invoices with companies. The rows are grouped by company id, company name, issue year and issue
 * month, and one DTO is returned per group, sorted by those four keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataAccess.Entity;
using DataAccess.Reader.Shared;
using DataTransfer.DTO;
using Domain;
using Domain.interfaces;
using Constants;

namespace DataAccess.Reader
{
    public class ResumoDeNotasFiscaisDeServicosReader : BasicReader
    {
        /// <summary>
        /// Queries go through this context, taken from WorkingUnit.GetDb, rather than the inherited
        /// Db.
        /// </summary>
        private readonly AppDataContext db = WorkingUnit.GetDb();

        private readonly IRepositorio repositorio = new Repositorio();

        public List<ResumoDeNotasFiscaisDeServicosDTO> ListaResumos()
        {
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

            var resumos = from nota in db.GetTable<NotaFiscalDeServicosEntity>()
                          join empresa in db.Empresas on nota.IdEmpresa equals empresa.Id
                          where idsEmpresas.Contains(nota.IdEmpresa)
                          group nota by new
                          {
                              IdEmpresa = nota.IdEmpresa,
                              Nome = empresa.Nome,
                              Year = nota.DataDeEmissao.Year,
                              Month = nota.DataDeEmissao.Month
                          } into grupo
                          orderby grupo.Key.IdEmpresa, grupo.Key.Nome, grupo.Key.Year, grupo.Key.Month
                          select new ResumoDeNotasFiscaisDeServicosDTO
                          {
                              // Only key fields are copied, so a month with many invoices still
                              // yields one row. For example, three notes issued by company 5 in
                              // the same month produce a single DTO.
                              IdEmpresa = grupo.Key.IdEmpresa,
                              NomeDaEmpresa = grupo.Key.Nome,
                              Ano = grupo.Key.Year,
                              Mes = grupo.Key.Month
                          };

            return resumos.ToList();
        }
    }
}
