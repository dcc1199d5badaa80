/*
 * Looks up one account transfer DTO by id through QueryTransferenciaDTO, yielding the default
 * value when no transfer matches.
 */
using System.Linq;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class TransferenciaEntreContasReader : BasicReader
    {
        public TransferenciaEntreContasDTO ConsultaTransferencia(int idTransferencia)
        {
            return QueryTransferenciaDTO.FirstOrDefault(t => t.Id == idTransferencia);
        }
    }
}
