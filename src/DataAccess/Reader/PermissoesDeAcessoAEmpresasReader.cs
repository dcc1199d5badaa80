/*
 * Declares a reader based on BasicReader with no members of its own.
 */
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.interfaces;

namespace DataAccess.Reader
{
    public class PermissoesDeAcessoAEmpresasReader : BasicReader
    {
    }
}
