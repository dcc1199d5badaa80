/*
 * Reads CFOP rows through a LINQ to SQL table and projects each into a CfopBO. The lookup by id
 * and the lists filtered by the CTe and NFSe usability flags are all built on that one projection.
 */
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using DataAccess.Entity;
using Domain.ContabilidadeGerencial;
using Domain.interfaces;

namespace DataAccess.Repository
{
    public class CfopRepository : RepositoryBase, ICfopRepository
    {
        /// <summary>
        /// This stays an IQueryable, so filters and FirstOrDefault added by callers are composed
        /// into the query before it runs.
        /// </summary>
        public IQueryable<CfopBO> QueryCfops =>
            from cfop in Db.GetTable<CfopEntity>()
            select new CfopBO
            {
                CreditoIcms = cfop.CreditoIcms,
                CreditoIcmsST = cfop.CreditoIcmsST,
                CreditoIpi = cfop.CreditoIpi,
                ForaDoEstado = cfop.ForaDoEstado,
                Id = cfop.Id,
                Natureza = cfop.Natureza,
                Nome = cfop.Nome,
                TimeStamp = cfop.TimeStamp,
                UtilizavelEmCTe = cfop.UtilizavelEmCTe,
                UtilizavelEmNFSe = cfop.UtilizavelEmNFSe
            };

        /// <summary>
        /// Returns null when no CFOP has the id.
        /// </summary>
        public CfopBO Consulta(int id) =>
            QueryCfops.FirstOrDefault(c => c.Id == id);

        public List<CfopBO> ListaCfopsUtilizaveisEmNFSe()
        {
            var query = QueryCfops.Where(cfop => cfop.UtilizavelEmNFSe);

            return query.ToList();
        }

        public List<CfopBO> ListaCfopsUtilizaveisEmCTe()
        {
            var query = QueryCfops.Where(cfop => cfop.UtilizavelEmCTe);

            return query.ToList();
        }
    }
}
