/*
 * Declares a reader based on BasicReader holding its own repository instance, with no queries
 * defined.
 */
using DataAccess.Entity;
using Domain.entity;
using Domain.interfaces;

namespace DataAccess.Reader
{
    public class PermissoesDeAcessoALocaisDeArmazenagemReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Context.Repositorio();
    }
}
