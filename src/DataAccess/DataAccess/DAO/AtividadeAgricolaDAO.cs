/*
 * Exposes GenericDAO operations for AtividadeAgricolaEntity and adds no members of its own.
 */
using Domain.entity;
using DataAccess.Entity;

namespace DataAccess.DAO
{
    public class AtividadeAgricolaDAO : GenericDAO<AtividadeAgricolaEntity>
    {
    }
}
