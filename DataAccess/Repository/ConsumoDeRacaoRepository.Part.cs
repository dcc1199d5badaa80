/*
 * Exposes a composable query that maps every ConsumoDeRacaoEntity row to a ConsumoDeRacaoDTO,
 * which other members of the class can filter and run.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Repository
{
    public partial class ConsumoDeRacaoRepository
    {
        /// <summary>
        /// Each read builds a fresh query without touching the database. Execution waits until a
        /// caller enumerates it, and any Where added first becomes part of the same query.
        /// </summary>
        private IQueryable<ConsumoDeRacaoDTO> QueryConsumosBO
        {
            get
            {
                return from consumo in Db.GetTable<ConsumoDeRacaoEntity>()
                       select new ConsumoDeRacaoDTO
                       {
                           ConsumoPorAnimal = consumo.ConsumoPorAnimal,
                           DataDeReferencia = consumo.DataDeReferencia,
                           Id = consumo.Id,
                           IdAnoAgricola = consumo.IdAnoAgricola,
                           IdCentroDeCusto = consumo.IdCentroDeCusto,
                           IdItemDeEstoque = consumo.IdItemDeEstoque,
                           IdLocalDeArmazenagem = consumo.IdLocalDeArmazenagem,
                           NumeroDeAnimais = consumo.NumeroDeAnimais,
                           Quantidade = consumo.Quantidade,
                           TimeStamp = consumo.TimeStamp
                       };
            }
        }
    }
}
