/*
 * Declares a reader with no members beyond those it inherits from BasicReader.
 */
using DataTransfer.DTO;
using System.Data.Linq;

namespace DataAccess.Reader
{
    public class OrdensDeServicoTreeReader : BasicReader
    {
    }

}
