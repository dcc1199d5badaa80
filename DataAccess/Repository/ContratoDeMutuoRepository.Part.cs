/*
 * Provides a private query that projects each ContratoDeMutuoEntity row into a ContratoDeMutuoDTO,
 * which the class's other members can refine and run.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Repository
{
    public partial class ContratoDeMutuoRepository
    {
        /// <summary>
        /// Being expression-bodied, every read returns a new, unexecuted query over the whole
        /// table. The caller's Where, OrderBy or ToList decides what is fetched and when, and an
        /// empty table gives an empty result.
        /// </summary>
        private IQueryable<ContratoDeMutuoDTO> QueryContratosDTO => from contrato in Db.GetTable<ContratoDeMutuoEntity>()
                                                                    select new ContratoDeMutuoDTO
                                                                    {
                                                                        // Copies the cedente and favorecido ids with their
                                                                        // accounting account ids, plus the payment account,
                                                                        // Ativo and PermitePagamentos, each unchanged.
                                                                        Ativo = contrato.Ativo,
                                                                        Data = contrato.Data,
                                                                        Id = contrato.Id,
                                                                        IdCedente = contrato.IdCedente,
                                                                        IdFavorecido = contrato.IdFavorecido,
                                                                        IdContaContabilCedente = contrato.IdContaContabilCedente,
                                                                        IdContaContabilFavorecido = contrato.IdContaContabilFavorecido,
                                                                        IdContaCorrentePagamentos = contrato.IdContaCorrentePagamentos,
                                                                        PermitePagamentos = contrato.PermitePagamentos,
                                                                        TimeStamp = contrato.TimeStamp
                                                                    };
    }
}
