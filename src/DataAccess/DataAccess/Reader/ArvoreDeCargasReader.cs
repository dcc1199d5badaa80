/*
 * Declares a reader with no methods that holds only a data context taken from WorkingUnit.
 */
using DataAccess.Context;
using DataTransfer.DTO;
using Domain.entity;
using System.Linq.Expressions;
using DomainEntities = Domain.entity;

namespace DataAccess.Reader
{
    public class ArvoreDeCargasReader
    {
        private readonly AppDataContext Db = WorkingUnit.GetDb();
    }
}
