/*
 * Extension helpers that create provider-specific parameters on a DbCommand and set the values of
 * existing parameters by name.
 */
using System;
using System.Data.Common;

namespace DataAccess.Context
{
    public static class DbCommandExtension
    {
        /// <summary>
        /// Adds a parameter with no value, for SetParameter to fill in later.
        /// </summary>
        public static void AddParameter(this DbCommand command, string name)
        {
            DbParameter parameter2 = command.CreateParameter();
            parameter2.ParameterName = name;
            command.Parameters.Add(parameter2);
        }

        public static void AddParameter(this DbCommand command, string name, object value)
        {
            DbParameter parameter2 = command.CreateParameter();
            parameter2.ParameterName = name;
            parameter2.Value = value;
            command.Parameters.Add(parameter2);
        }

        /// <summary>
        /// Null becomes DBNull.Value, so the provider sends SQL NULL. A missing name returns
        /// quietly, and any exception from the lookup or assignment is swallowed, leaving the
        /// parameter as it was.
        /// </summary>
        public static void SetParameter(this DbCommand command, string name, object value)
        {
            try
            {
                DbParameter p = command.Parameters[name];
                if (p == null)
                    return;

                p.Value = value == null ? DBNull.Value : value;
            }
            catch (Exception)
            {
            }
        }
    }
}
