/*
 * Reads and writes email-account rows through the LINQ to SQL context inherited from DAO: it lists
 * them all, fetches one by id, inserts or updates one, and deletes one by id. Salva turns
 * unique-key violations into user-facing messages.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;

namespace DataAccess.DAO
{
    public class ContaDeEmailDAO : DAO<ContaDeEmailEntity>
    {

        public List<ContaDeEmailEntity> Lista()
        {
            var contasDeEmail = from contaDeEmail in db.GetTable<ContaDeEmailEntity>().Cast<ContaDeEmailEntity>()
                select contaDeEmail;
            return contasDeEmail.ToList();
        }

        public ContaDeEmailEntity Consulta(int idContaDeEmail)
        {
            var contaDeEmail = from c in db.GetTable<ContaDeEmailEntity>().Cast<ContaDeEmailEntity>()
                where c.Id == idContaDeEmail
                select c;

            // Yields null when no row has the given id.
            return contaDeEmail.FirstOrDefault();
        }

        public ContaDeEmailEntity Salva(ContaDeEmailEntity contaDeEmail)
        {
            try
            {
                // An Id of 0 marks a new record; any other Id is attached as modified, so
                // SubmitChanges issues an UPDATE for it.
                if (contaDeEmail.Id == 0)
                    db.GetTable<ContaDeEmailEntity>().InsertOnSubmit(contaDeEmail);
                else
                    db.GetTable<ContaDeEmailEntity>().Attach(contaDeEmail, true);

                db.SubmitChanges();
            }
            catch (System.Exception ex)
            {
                // The constraint name is matched inside the upper-cased database message. UK01
                // maps to a duplicate description and UK02 to a duplicate user; anything else is
                // rethrown unchanged.
                if (ex.Message.ToUpper().Contains("CONTADEEMAIL_UK01"))
                    throw new System.Exception("Descrição já cadastrada!");
                if (ex.Message.ToUpper().Contains("CONTADEEMAIL_UK02"))
                    throw new System.Exception("Usuário já cadastrado!");
                throw;
            }
            return contaDeEmail;
        }

        public void Exclui(int idContaDeEmail)
        {
            if (idContaDeEmail == 0)
                return;

            db.GetTable<ContaDeEmailEntity>().DeleteOnSubmit(Consulta(idContaDeEmail));
            db.SubmitChanges();
        }
    }
}
