/*
 * Reads the active stock items that sit in any group on the composition's available or allocated
 * lists, each with its unit abbreviation, sorted by item name and loaded into a list at once.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ComposicaoDeContaDeOrcamentoReader
    {
        /// <summary>The active stock items of the groups shown: those free of a budget account and those that this account holds.</summary>
        IEnumerable<ComposicaoDeContaDeOrcamentoDTO.ItemDTO> recuperaItens()
        {
            // Both group lists feed one id list; an item matches only if its group is in it, and a
            // group on both lists does no harm because Contains only tests membership.
            var idsGrupos = composicao.GruposDisponiveis.Concat(composicao.GruposAlocados).Select(g => g.IdGrupo).ToList();
            // The inner join with the unit table drops any item whose unit id matches no unit row,
            // so such items never reach the composition.
            return (from item in Db.GetTable<ItemDeEstoqueEntity>()
                    join unidade in Db.GetTable<UnidadeDeMedidaEntity>() on item.IdUnidade equals unidade.Id
                    where item.Ativo && idsGrupos.Contains(item.IdGrupo)
                    orderby item.Nome
                    select new ComposicaoDeContaDeOrcamentoDTO.ItemDTO
                    {
                        // Each row keeps its IdGrupo so the caller can place the item under its
                        // group.
                        IdGrupo = item.IdGrupo, IdItemDeEstoque = item.Id, Codigo = item.Codigo, Nome = item.Nome, AbreviaturaDaUnidade = unidade.Abreviatura
                    }).ToList();
        }
    }
}
