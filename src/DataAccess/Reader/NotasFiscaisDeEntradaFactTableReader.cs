/*
 * Declares a BasicReader subclass in which each reader instance creates and holds its own
 * NotasFiscaisDeEntradaFactTable in a private readonly field.
 */
using DataAccess.Entity;
using DataTransfer;
using DataTransfer.FactTables;
using DataTransfer.Shared;
using Domain;
using Domain.interfaces;
using Constants;

namespace DataAccess.Reader
{
    public class NotasFiscaisDeEntradaFactTableReader : BasicReader
    {
        private readonly NotasFiscaisDeEntradaFactTable factTable = new NotasFiscaisDeEntradaFactTable();
    }
}
