/*
 * Reader for the maintenance agenda; it adds only a private repository instance to what
 * BasicReader provides.
 */
using DataAccess.Context;
using DataTransfer.DTO;
using DataTransfer.Filtros;
using Domain.interfaces;
using System.Transactions;
using static DataTransfer.Ordenacoes;

namespace DataAccess.Reader
{
    public class AgendaDeManutencoesReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Repositorio();
    }
}
