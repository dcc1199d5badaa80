/*
 * Declares a reader type that derives from BasicReader and adds no members of its own.
 */
using DataAccess.Entity;
using DataTransfer;
using DataTransfer.DTO;
using DataTransfer.FactTables;
using Domain;
using Domain.interfaces;
using Constants;


namespace DataAccess.Reader
{
    public class ArquivoDeOrdemDeServicoFrotasReader : BasicReader
    {
    }
}
