/*
 * Lists the active stock items of the Insumo type with their unit's abbreviation, ordered by name.
 */
using System.Linq;
using Constants.VO;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class InsumosDoEstoqueReader
    {
        /// <summary>The active stock items of the kind Insumo, by name.</summary>
        private IQueryable<InsumosDoEstoqueDTO.Item> recuperaInsumos() =>
            from item in Db.GetTable<ItemDeEstoqueEntity>()
            join unidade in Db.GetTable<UnidadeDeMedidaEntity>() on item.IdUnidade equals unidade.Id
            where item.Ativo && item.IdTipo == TipoDeEstoqueVO.Insumo.Id
            orderby item.Nome
            select new InsumosDoEstoqueDTO.Item
            {
                // The unit is an inner join, so an active input whose IdUnidade matches no unit is
                // not listed.
                IdItemDeEstoque = item.Id,
                CodigoDoItem = item.Codigo,
                NomeDoItem = item.Nome,
                AbreviaturaDaUnidade = unidade.Abreviatura
            };
    }
}
