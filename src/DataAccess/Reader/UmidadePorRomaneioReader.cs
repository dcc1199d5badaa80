/*
 * Declares a reader based on BasicReader with no members of its own.
 */
using DataAccess.DBView;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public class UmidadePorRomaneioReader : BasicReader
    {
    }
}
