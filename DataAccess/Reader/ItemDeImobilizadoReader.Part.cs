/*
 * QueryItens projects the fixed-asset items of the permitted companies, ordered by description
 * with the id breaking ties. recuperaItensQueNaoPossuemComponentes builds on that query and keeps
 * the active items of one company that no other item names as its main item.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ItemDeImobilizadoReader
    {
        /// <summary>The fixed-asset items of the companies the user may see, ordered by description.</summary>
        private IQueryable<ItemDeImobilizadoDTO> QueryItens
        {
            get
            {
                // The property is read once per access of QueryItens, and the query captures this
                // local list.
                var idsEmpresas = IdsEmpresasPermitidas;
                return from item in Db.GetTable<ItemDeImobilizadoEntity>()
                       where idsEmpresas.Contains(item.IdEmpresa)
                       orderby item.Descricao, item.Id
                       select new ItemDeImobilizadoDTO
                       {
                           Id = item.Id,
                           IdItemPrincipal = item.IdItemPrincipal,
                           IdEmpresa = item.IdEmpresa,
                           IdCategoria = item.IdCategoria,
                           Codigo = item.Codigo,
                           CodigoDeFrota = item.CodigoDeFrota,
                           Descricao = item.Descricao,
                           Marca = item.Marca,
                           Modelo = item.Modelo,
                           NumeroDeSerie = item.NumeroDeSerie,
                           Placa = item.Placa,
                           AnoDeFabricacao = item.AnoDeFabricacao,
                           Ativo = item.Ativo,
                           ConsomeCombustivel = item.ConsomeCombustivel,
                           UnidadeDeTrabalho = item.UnidadeDeTrabalho
                       };
            }
        }

        /// <summary>The company's active items that no other item names as its main item.</summary>
        private IQueryable<ItemDeImobilizadoDTO> recuperaItensQueNaoPossuemComponentes(int idEmpresa)
        {
            // This subquery spans every company, so an item named as main by an item of any
            // company counts as having components.
            var componentes = Db.GetTable<ItemDeImobilizadoEntity>().Where(c => c.IdItemPrincipal != null);
            // For example, if items 8 and 9 have IdItemPrincipal 7, item 7 is left out. Items 8
            // and 9 stay when they are active and no item points to them.
            return QueryItens.Where(i => i.IdEmpresa == idEmpresa && i.Ativo && !componentes.Any(c => c.IdItemPrincipal == i.Id));
        }
    }
}
