using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class AdiantamentosAFornecedoresReader
    {
        /// <summary>The advance accounts held by suppliers (a titular set), with their company and ledger account; the balances come after.</summary>
        private IQueryable<SaldoDeAdiantamentoDTO> recuperaContas() =>
            from c in Db.GetTable<ContaDeAdiantamentoEntity>()
            join e in Db.GetTable<EmpresaEntity>() on c.IdEmpresa equals e.Id
            from cc in Db.GetTable<ContaContabilEntity>().Where(cc => cc.Id == c.IdContaContabil).DefaultIfEmpty()
            where c.IdTitular != null
            select new SaldoDeAdiantamentoDTO
            {
                IdContaAdiantamento = c.Id, NomeDaConta = c.Nome, CaptionDaContaContabil = cc.Classificacao + " - " + cc.Nome,
                IdEmpresa = c.IdEmpresa, NomeDaEmpresa = e.Nome, IdClienteFornecedor = c.IdTitular.Value, Situacao = c.Ativa ? "Ativa" : "Inativa"
            };
    }
}
