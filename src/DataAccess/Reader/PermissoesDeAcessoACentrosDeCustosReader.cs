/*
 * Declares a reader based on BasicReader that holds its own repository instance but defines no
 * queries.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using DataTransfer.Interface;
using Domain.interfaces;


namespace DataAccess.Reader
{
    public class PermissoesDeAcessoACentrosDeCustosReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Context.Repositorio();
    }
}
