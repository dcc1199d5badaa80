/*
 * Joins taxes to their companies, sorts them by the tax's own name, and copies each company's name
 * onto its tax before returning only the taxes.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.entity;

namespace DataAccess.DAO
{
    public partial class ImpostoDAO
    {
        /// <summary>Loads the taxes, by name, with the name of their company.</summary>
        private List<Imposto> join(IQueryable<Imposto> impostos)
        {
            // This is an inner join, so a tax with no matching company row is left out.
            var rows = (from imposto in impostos
                        join empresa in db.Empresas on imposto.IdEmpresa equals empresa.Id
                        orderby imposto.Nome
                        select new { imposto, empresa.Nome }).ToList();
            rows.ForEach(row => row.imposto.NomeDaEmpresa = row.Nome);
            return rows.Select(row => row.imposto).ToList();
        }
    }
}
