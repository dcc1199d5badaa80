/*
 * Lists active stock items of the Insumo stock type together with the abbreviation of their unit
 * of measure.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Constants.VO;
using DataAccess.Entity;

namespace DataAccess.Reader
{
    public class InsumoPesagemVacinacaoReader : BasicReader
    {
        /// <summary>
        /// The query uses an inner join, so an item whose IdUnidade matches no unit is left out;
        /// results are ordered by item Id.
        /// </summary>
        public List<InsumoPesagemVacinacaoDTO> ListaInsumos()
        {
            var query = from insumo in Db.GetTable<ItemDeEstoqueEntity>()
                        join unidade in Db.GetTable<UnidadeDeMedidaEntity>() on insumo.IdUnidade equals unidade.Id
                        where insumo.IdTipo == TipoDeEstoqueVO.Insumo.Id && insumo.Ativo
                        orderby insumo.Id
                        select new InsumoPesagemVacinacaoDTO
                        {
                            AbreviaturaUnidade = unidade.Abreviatura,
                            IdItemDeEstoque = insumo.Id,
                            Nome = insumo.Nome
                        };

            return query.ToList();
        }
    }
}
