/*
 * Declares a reader class deriving from BasicReader that adds no members.
 */
using DataAccess.Context;
using DataAccess.DBView;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public class SaldosEmEstoquePorLocalReader : BasicReader
    {
        
    }
}
