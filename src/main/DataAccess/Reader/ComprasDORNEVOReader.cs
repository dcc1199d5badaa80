/*
 * Declares a reader with no members of its own, so everything it offers comes from BasicReader.
 */
using Infra.Constants;
using MySql.Data.MySqlClient;
using Domain;
using System.Data.SqlClient;
using DataAccess.Repository;
using Domain.enums;

namespace DataAccess.Reader
{
    public class ComprasDORNEVOReader : BasicReader
    {
    }
}
