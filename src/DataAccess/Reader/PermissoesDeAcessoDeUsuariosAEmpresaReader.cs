/*
 * Declares a reader based on BasicReader with no members of its own.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using DataTransfer.Interface;
using Domain.interfaces;

namespace DataAccess.Reader
{
    public class PermissoesDeAcessoDeUsuariosAEmpresaReader : BasicReader
    {
    }
}
