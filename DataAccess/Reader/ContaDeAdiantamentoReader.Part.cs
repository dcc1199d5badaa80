/*
 * Builds a deferred query of advance accounts with their company's name and the classification of
 * their ledger account.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ContaDeAdiantamentoReader
    {
        IQueryable<ContaDeAdiantamentoDTO> QueryContas =>
            from c in Db.GetTable<ContaDeAdiantamentoEntity>()
            join e in Db.GetTable<EmpresaEntity>() on c.IdEmpresa equals e.Id
            from cc in Db.GetTable<ContaContabilEntity>().Where(cc => cc.Id == c.IdContaContabil).DefaultIfEmpty()
            select new ContaDeAdiantamentoDTO
            {
                // The left join leaves Classificacao null when no ledger account matches. Situacao
                // is a display text derived from Ativa.
                Id = c.Id, IdTitular = c.IdTitular, Nome = c.Nome, IdEmpresa = c.IdEmpresa, NomeDaEmpresa = e.Nome,
                IdContaContabil = c.IdContaContabil, Classificacao = cc.Classificacao, Ativa = c.Ativa, Situacao = c.Ativa ? "Ativa" : "Inativa"
            };
    }
}
