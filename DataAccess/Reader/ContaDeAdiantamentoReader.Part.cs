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
            select new ContaDeAdiantamentoDTO
            {
                Id = c.Id, IdTitular = c.IdTitular, Nome = c.Nome, IdEmpresa = c.IdEmpresa, NomeDaEmpresa = e.Nome,
                IdContaContabil = c.IdContaContabil, Ativa = c.Ativa, Situacao = c.Ativa ? "Ativa" : "Inativa"
            };
    }
}
