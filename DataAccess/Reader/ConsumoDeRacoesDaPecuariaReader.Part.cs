/*
 * Loads the feed lines of one consumption record into a list at once, each joined with the names
 * of its stock item and storage place.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ConsumoDeRacoesDaPecuariaReader
    {
        /// <summary>The feeds a consumption used, each with its consumption per head of every category, its item and its storage place.</summary>
        private List<ConsumoDeRacoesDaPecuariaDTO.Item> ConsultaItens(int idConsumo)
        {
            // The inner joins drop a line whose item or storage place id matches no row. With no
            // orderby, the lines come back in whatever order the database returns.
            return (from i in Db.GetTable<ConsumoDeRacaoDaPecuariaEntity>()
                    join item in Db.GetTable<ItemDeEstoqueEntity>() on i.IdItemDeEstoque equals item.Id
                    join local in Db.GetTable<LocalDeArmazenagemEntity>() on i.IdLocalDeArmazenagem equals local.Id
                    where i.IdConsumoDeRacoes == idConsumo
                    select new ConsumoDeRacoesDaPecuariaDTO.Item
                    {
                        // These per-head rates are copied as stored. The consumption list
                        // multiplies them by the record's head counts for each category to get the
                        // total.
                        Id = i.Id, TimeStamp = i.TimeStamp,
                        IdItemDeEstoque = i.IdItemDeEstoque, NomeDoItemDeEstoque = item.Nome,
                        IdLocalDeArmazenagem = i.IdLocalDeArmazenagem, NomeDoLocalDeArmazenagem = local.Nome,
                        ConsumoPorBezerro = i.ConsumoPorBezerro, ConsumoPorBezerra = i.ConsumoPorBezerra,
                        ConsumoPorNovilho = i.ConsumoPorNovilho, ConsumoPorNovilha = i.ConsumoPorNovilha,
                        ConsumoPorBoi = i.ConsumoPorBoi, ConsumoPorVaca = i.ConsumoPorVaca, ConsumoPorTouro = i.ConsumoPorTouro
                    }).ToList();
        }
    }
}
