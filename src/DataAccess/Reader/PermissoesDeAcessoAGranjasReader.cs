/*
 * Declares a reader based on BasicReader with no members of its own.
 */
using DataAccess.Entity;

namespace DataAccess.Reader
{
    public class PermissoesDeAcessoAGranjasReader : BasicReader
    {
    }
}
