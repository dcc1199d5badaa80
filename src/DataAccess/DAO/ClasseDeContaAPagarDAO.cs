/*
 * Reports whether no other ClasseDeContaAPagarEntity has the same Nome, excluding the given one's
 * own Id so re-saving it passes, using a context from WorkingUnit.GetDb().
 */
using System.Linq;
using DataAccess.Context;
using DataAccess.Entity;

namespace DataAccess.DAO
{
    public class ClasseDeContaAPagarDAO : GenericDAO<ClasseDeContaAPagarEntity>
    {
        public static bool IsUniqueClasseDeContaAPagarNome(ClasseDeContaAPagarEntity pClasseDeContaAPagar)
        {
            AppDataContext db = WorkingUnit.GetDb();
            var result = db.GetTable<ClasseDeContaAPagarEntity>().Where
                (classe => classe.Nome == pClasseDeContaAPagar.Nome && classe.Id != pClasseDeContaAPagar.Id);
            return !result.Any();
        }
    }
}
