/*
 * Lists the agricultural stock rows ordered by culture, business unit and company name. The inner
 * join to Empresas keeps only rows whose IdEmpresa matches a company, and only the stock row
 * itself is returned.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataAccess.DBView;

namespace DataAccess.Reader
{
    public class EstoqueAgricolaReader
    {
        public List<EstoqueAgricolaDBView> Lista()
        {
            var db = WorkingUnit.GetDb();

            var consulta = (from estoque in db.GetTable<EstoqueAgricolaDBView>()
                            join empresa in db.Empresas on estoque.IdEmpresa equals empresa.Id
                            orderby estoque.NomeDaCultura, estoque.NomeDaUnidadeDeNegocio, estoque.NomeDaEmpresa
                            select estoque);

            return consulta.ToList();
        }
    }
}
