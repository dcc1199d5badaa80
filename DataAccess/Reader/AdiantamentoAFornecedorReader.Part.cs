/*
 * Provides the deferred query that turns supplier advances into DTOs carrying their advance
 * account's name.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class AdiantamentoAFornecedorReader
    {
        /// <summary>
        /// IdEmpresa is taken from the advance account, not from the advance. The inner join drops
        /// advances whose account is missing.
        /// </summary>
        IQueryable<AdiantamentoAFornecedorDTO> QueryAdiantamentos =>
            from a in Db.GetTable<Domain.entity.Adiantamento>()
            join conta in Db.GetTable<ContaDeAdiantamentoEntity>() on a.IdContaDeAdiantamento equals conta.Id
            select new AdiantamentoAFornecedorDTO
            {
                Id = a.Id, IdEmpresa = conta.IdEmpresa, IdContaDeAdiantamento = a.IdContaDeAdiantamento, NomeDaContaDeAdiantamento = conta.Nome,
                IdContaCorrente = a.IdContaCorrente, Data = a.Data, NumeroDocumento = a.NumeroDocumento, Historico = a.Historico, Tipo = a.Tipo,
                Natureza = a.Natureza, Valor = a.Valor, TimeStamp = a.TimeStamp
            };
    }
}
