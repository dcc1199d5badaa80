/*
 * Builds a public, deferred query of storage places that adds each place's company name. The inner
 * join drops any place whose company does not exist, and the sort by name uses Id to break ties
 * between equal names.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class LocalDeArmazenagemReader
    {
        /// <summary>Every storage place with its company's name, by name.</summary>
        public IQueryable<LocalDeArmazenagemDTO> QueryLocais =>
            from local in Db.GetTable<LocalDeArmazenagemEntity>()
            join empresa in Db.GetTable<EmpresaEntity>() on local.IdEmpresa equals empresa.Id
            orderby local.Nome, local.Id
            select new LocalDeArmazenagemDTO
            {
                // The flags for what a place stores, and whether it computes storage costs, are
                // copied unchanged. A caller can therefore filter, say, to grain places only with
                // a Where on this query.
                Id = local.Id,
                IdEmpresa = local.IdEmpresa,
                NomeDaEmpresa = empresa.Nome,
                Nome = local.Nome,
                IdUnidadeDeNegocio = local.IdUnidadeDeNegocio,
                ArmazenaGraos = local.ArmazenaGraos,
                ArmazenaInsumos = local.ArmazenaInsumos,
                ArmazenaCombustivel = local.ArmazenaCombustivel,
                ArmazenaRacoes = local.ArmazenaRacoes,
                CalculaCustosDeArmazenagem = local.CalculaCustosDeArmazenagem,
                InscricaoEstadual = local.InscricaoEstadual
            };
    }
}
