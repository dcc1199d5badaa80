/*
 * Declares a reader for delivery details that holds a repository instance created together with
 * the reader.
 */
using Dominio.Extensions;
using System.Linq.Expressions;
using DataTransfer.DTO;
using Dominio.Constants;
using DataAccess.Context;
using Domain.Exceptions;

namespace DataAccess.Reader
{
    public class DetalhamentoDeEntregasReader : BasicReader
    {
        private readonly Domain.interfaces.IRepositorio repositorio = new Repositorio();
    }
}
