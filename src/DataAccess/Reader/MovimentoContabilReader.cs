/*
 * Declares a BasicReader subclass that holds its own Repositorio instance, typed through the
 * IRepositorio interface.
 */
using DataAccess.entity;
using DataTransfer.DTO;
using System.Linq.Expressions;
using Domain.interfaces;
using DataAccess.Context;

namespace DataAccess.Reader
{
    public class MovimentoContabilReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Repositorio();
    }
}
