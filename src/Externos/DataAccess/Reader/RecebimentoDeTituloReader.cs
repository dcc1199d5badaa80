/*
 * Declares a repository-based reader that adds no members of its own.
 */
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DataContext;
using DataTransfer.DTO;
using Infra;
using System.Data.SqlClient;

namespace DataAccess.Reader
{
    public class RecebimentoDeTituloReader : RepositoryBase
    {
    }
}
