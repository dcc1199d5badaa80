/*
 * An empty reader class whose behaviour comes only from BasicReader.
 */
using System.Data.Linq;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public class FabricacoesReader : BasicReader
    {
    }
}
