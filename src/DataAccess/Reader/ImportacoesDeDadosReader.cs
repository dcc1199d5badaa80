/*
 * Declares a reader that adds no members to BasicReader.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using Constants;

namespace DataAccess.Reader
{
    public class ImportacoesDeDadosReader : BasicReader
    {
    }
}
