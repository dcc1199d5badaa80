/*
 * Gives repositories a data context, taken from WorkingUnit.GetDb() at construction, and a byte
 * copy into an existing array.
 */
using System;
using DataAccess.Context;
 
namespace DataAccess.Repository
{
    public class RepositoryBase
    {
        protected void Copia(byte[] source, byte[] destination)
        {
            if (source == null || destination == null) return;
            // BlockCopy throws if the destination is shorter than the source.
            Buffer.BlockCopy(source, 0, destination, 0, source.Length);
        }

        protected AppDataContext Db = WorkingUnit.GetDb();
    }
}
