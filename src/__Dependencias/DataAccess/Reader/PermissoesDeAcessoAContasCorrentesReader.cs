/*
 * Reader class holding a repository instance, declaring no query methods.
 */
using DataAccess.Context;
using Domain.interfaces;

namespace DataAccess.Reader
{
    public class PermissoesDeAcessoAContasCorrentesReader : BasicReader
    {
        readonly IRepositorio repositorio = new Repositorio();
    }
}
