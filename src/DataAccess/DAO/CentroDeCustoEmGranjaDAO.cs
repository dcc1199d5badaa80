/*
 * Lists the CentroDeCustoEmGranja links of one granja, ordered by the linked centro's Nome, and
 * returns them in a BindingList. Each link gets the centro's Nome and IdUnidade copied into its
 * NomeDoCentroDeCusto and IdUnidadeDeNegocio fields.
 */
using DataAccess.Context;
using Domain.entity;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DataAccess.DAO
{
    public class CentroDeCustoEmGranjaDAO : DAO<CentroDeCustoEmGranja>
    {
        public BindingList<CentroDeCustoEmGranja> Lista(int idGranja)
        {
            // Because this is an inner join, a link whose IdCentroDeCusto has no CentroDeCusto row
            // is left out.
            var query =
                from centroDeCustoEmGranja in db.GetTable<CentroDeCustoEmGranja>()
                join centroDeCusto in db.GetTable<CentroDeCusto>() 
                on centroDeCustoEmGranja.IdCentroDeCusto equals centroDeCusto.Id
                where centroDeCustoEmGranja.IdGranja == idGranja
                orderby centroDeCusto.Nome
                select new { centroDeCustoEmGranja, centroDeCusto };

            var list = 
                from t in query
                select new { t.centroDeCusto, t.centroDeCustoEmGranja };

            List<CentroDeCustoEmGranja> retorno = new List<CentroDeCustoEmGranja>();
            // The second projection only reorders the pair, and enumerating it runs the single
            // joined query.
            foreach (var centroDeCustoEmGranja in list)
            {
                centroDeCustoEmGranja.centroDeCustoEmGranja.NomeDoCentroDeCusto = centroDeCustoEmGranja.centroDeCusto.Nome;
                centroDeCustoEmGranja.centroDeCustoEmGranja.IdUnidadeDeNegocio = centroDeCustoEmGranja.centroDeCusto.IdUnidade;

                retorno.Add(centroDeCustoEmGranja.centroDeCustoEmGranja);
            }

            BindingList<CentroDeCustoEmGranja> result = new BindingList<CentroDeCustoEmGranja>(retorno);
            return result;
        }
    }
}
