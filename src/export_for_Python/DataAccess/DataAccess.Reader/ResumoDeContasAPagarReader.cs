/*
 * Holds a Repositorio as its IRepositorio field, and its constructor is empty.
 */
using DataAccess.Entity;
using DataAccess.Context;
using Domain.interfaces;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public class ResumoDeContasAPagarReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Repositorio();
        public ResumoDeContasAPagarReader()
        {
        }
    }
}
