/*
 * Lists, saves and reads Imposto rows with the inherited db context, passing read queries through
 * the inherited join before returning them.
 */
namespace DataAccess.DAO
{
    using System.Collections.Generic;
    using System.Data.Linq;
    using System.Linq;
    using Domain.entity;
    using Exception = System.Exception;

    public partial class ImpostoDAO : DAO<Imposto>
    {
        public List<Imposto> Lista(int idEmpresa)
        {
            IQueryable<Imposto> query = from imposto in db.GetTable<Imposto>() where imposto.IdEmpresa == idEmpresa select imposto;
            return join(query);
        }

        public Imposto Salva(Imposto imposto)
        {
            try
            {
                // Id 0 means a new row to insert; any other Id is attached as modified, so
                // SubmitChanges issues an UPDATE.
                if (imposto.Id == 0)
                    db.GetTable<Imposto>().InsertOnSubmit(imposto);
                else
                    db.GetTable<Imposto>().Attach(imposto, true);
                db.SubmitChanges();
            }
            catch (Exception e)
            {
                // A message naming IMPOSTO_UK01 becomes a Portuguese duplicate-name error; other
                // failures are rethrown unchanged.
                if (e.Message.ToUpper().Contains("IMPOSTO_UK01"))
                    throw new Exception("Já existe um imposto com o mesmo nome!");
                throw;
            }
            return imposto;
        }

        public Imposto Consulta(int idImposto)
        {
            var query = from imposto in db.GetTable<Imposto>().Cast<Imposto>() where imposto.Id == idImposto select imposto;
            // FirstOrDefault returns null when no Imposto has this id.
            return join(query).FirstOrDefault();
        }
    }
}
