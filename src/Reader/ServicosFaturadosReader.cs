/*
 * Declares a reader that creates its own Repositorio when constructed and defines no methods.
 */
using System.Linq.Expressions;
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using Infra;

namespace DataAccess.Reader
{
    public class ServicosFaturadosReader : BasicReader
    {
        private readonly Repositorio repositorio = new Repositorio();
    }
}
