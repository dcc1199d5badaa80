/*
 * Narrows the parameterless recuperaRequisitosDTO query to a single IdCliente, leaving it
 * unexecuted.
 */
using System.Linq;
using DataTransfer.DTO;

namespace DataAccess.Repository
{
    public partial class RequisitosParaFaturamentoRepository
    {
        private IQueryable<RequisitosParaFaturamentoDTO> recuperaRequisitosDTO(int idCliente)
        {
            return recuperaRequisitosDTO().Where(r => r.IdCliente == idCliente);
        }
    }
}
