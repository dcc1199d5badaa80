/*
 * Gives the partial LocalDePecuariaRepository a query that maps every LocalDePecuariaEntity row to
 * a LocalDePecuariaDTO, sorted by Nome.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Repository
{
    public partial class LocalDePecuariaRepository
    {
        /// <summary>
        /// A fresh, unexecuted query on each get, so callers may add filters. Ativo is copied but
        /// not filtered on, so inactive locais are included; a later OrderBy becomes the main sort,
        /// while ThenBy keeps Nome first.
        /// </summary>
        private IQueryable<LocalDePecuariaDTO> QueryLocaisDTO
        {
            get
            {
                return from local in Db.GetTable<LocalDePecuariaEntity>()
                       orderby local.Nome
                       select new LocalDePecuariaDTO
                       {
                           Ativo = local.Ativo,
                           Capacidade = local.Capacidade,
                           Id = local.Id,
                           IdEmpresa = local.IdEmpresa,
                           IdItemDeEstoque = local.IdItemDeEstoque,
                           IdUnidadeDeMedidaDaCapacidade = local.IdUnidadeDeMedidaDaCapacidade,
                           IdUnidadeDeNegocio = local.IdUnidadeDeNegocio,
                           Nome = local.Nome,
                           TimeStamp = local.TimeStamp
                       };
            }
        }
    }
}
