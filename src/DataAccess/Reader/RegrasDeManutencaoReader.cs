/*
 * Holds only a repository instance on top of BasicReader and defines no queries of its own.
 */
using DataAccess.Context;
using DataAccess.DBView;
using DataTransfer.DTO;
using DataTransfer.Queries.Output;
using Domain;
using Domain.interfaces;

namespace DataAccess.Reader
{
    public class RegrasDeManutencaoReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Repositorio();
    }
}
