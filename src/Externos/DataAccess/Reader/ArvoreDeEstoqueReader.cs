/*
 * Declares a reader with no members of its own, deriving everything from BasicReader.
 */
using DataAccess.Entity;
using DataTransfer.DataContext;
using DataTransfer.DTO;
using Infra;

namespace DataAccess.Reader
{
    public class ArvoreDeEstoqueReader : BasicReader
    {
    }
}
