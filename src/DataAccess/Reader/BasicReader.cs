/*
 * Base for readers: each instance gets a data context from WorkingUnit.GetDb() and a byte-array
 * copy helper.
 */
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using System;

namespace DataAccess.Reader
{

    public partial class BasicReader
    {
        protected AppDataContext Db = WorkingUnit.GetDb();
        protected void Copia(byte[] source, byte[] destination)
        {
            // A null source or destination makes the copy a no-op.
            if (source == null || destination == null) return;
            Buffer.BlockCopy(source, 0, destination, 0, source.Length);
        }
    }
}
