/*
 * Granja data access: each static entry point creates a new GranjaDAO and forwards to an instance
 * method, and saving turns a GRANJA_UK01 constraint error into a readable message.
 */
namespace DataAccess.DAO
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Domain.entity;
    using Exception = System.Exception;

    public partial class GranjaDAO : DAO<Granja>
    {
        public static Granja Save(Granja granja)
        {
            return new GranjaDAO().save(granja);
        }

        public static List<Granja> SelectAll(bool ativas, bool inativas)
        {
            return new GranjaDAO().selectAll(ativas, inativas);
        }

        public static Granja Get(int idGranja)
        {
            return new GranjaDAO().get(idGranja);
        }

        private Granja save(Granja granja)
        {
            try
            {
                return DAO<Granja>.Save(granja);
            }
            catch (Exception ex)
            {
                // The message is upper-cased so the constraint name matches in any case. The
                // replacement carries only a Portuguese duplicate-name message, and other errors
                // are rethrown with their stack intact.
                if (ex.Message.ToUpper().Contains("GRANJA_UK01"))
                    throw new Exception("Já existe uma granja com este nome.");
                throw;
            }
        }
    }
}
