/*
 * Lists the per-load discount rows of one crop and agricultural year, limited to the permitted
 * companies and ordered by exit date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DataAccess.Context;
using DataAccess.Repository;
using Domain.interfaces;
using Domain.view;

namespace DataAccess.Reader
{
    public class RelatorioDescontoPorCargaReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Repositorio();

        public List<ViewDescontoPorCarga> ConsultaRelatorio(int idCultura, int idAnoAgricola)
        {
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

            // Rows without a company are left out by the null test, which comes before the
            // permission check on IdEmpresa.Value.
            return Db.GetTable<ViewDescontoPorCarga>().Where(desconto => desconto.IdCultura == idCultura
                                                                      && desconto.IdAnoAgricola == idAnoAgricola
                                                                      && desconto.IdEmpresa != null && idsEmpresas.Contains(desconto.IdEmpresa.Value)).OrderBy(d => d.DataDaSaida).ToList();
        }
    }
}
