/*
 * Reports whether no other ClasseDeContaAReceberEntity has the same Nome, excluding the given
 * one's own Id so re-saving it passes, using a context from WorkingUnit.GetDb().
 */
using System.Linq;
using DataAccess.Context;
using DataAccess.Entity;

namespace DataAccess.DAO
{
    public class ClasseDeContaAReceberDAO : GenericDAO<ClasseDeContaAReceberEntity>
    {
        public static bool IsUniqueClasseDeContaAReceberNome(ClasseDeContaAReceberEntity pClasseDeContaAReceber)
        {
            AppDataContext db = WorkingUnit.GetDb();
            var result = db.GetTable<ClasseDeContaAReceberEntity>().Where
                (classe => classe.Nome == pClasseDeContaAReceber.Nome && classe.Id != pClasseDeContaAReceber.Id);
            return !result.Any();
        }
    }
}
