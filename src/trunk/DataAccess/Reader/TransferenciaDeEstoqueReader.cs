/*
 * Returns the stock transfer whose Id matches, taken from QueryTransferencias, or null if none
 * does.
 */
using System.Linq;
using DataTransfer.DTO;
namespace DataAccess.Reader
{
    public partial class TransferenciaDeEstoqueReader : BasicReader
    {
        public TransferenciaDeEstoqueDTO Consulta(int idTransferencia)
        {
            return QueryTransferencias.FirstOrDefault(t => t.Id == idTransferencia);
        }
    }
}
