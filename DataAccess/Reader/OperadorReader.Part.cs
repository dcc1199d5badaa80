/*
 * Projects every operator row, active or not, into a DTO with its farm and employee ids, with no
 * join or ordering.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class OperadorReader
    {
        private IQueryable<OperadorDTO> QueryOperadores =>
            from o in Db.GetTable<OperadorEntity>()
            select new OperadorDTO { Id = o.Id, Nome = o.Nome, Ativo = o.Ativo, IdFazenda = o.IdFazenda, IdFuncionario = o.IdFuncionario };
    }
}
