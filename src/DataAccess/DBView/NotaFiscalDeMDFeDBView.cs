/*
 * Read-only LINQ to SQL mapping of view_NotaFiscalDeMDFe. Each row links an IdMDFe to an outgoing
 * and an incoming note id, both nullable, so either may be absent.
 */
namespace DataAccess.DBView
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name = "view_NotaFiscalDeMDFe")]
    public class NotaFiscalDeMDFeDBView
    {

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdMDFe { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public Nullable<int> IdNotaFiscalDeSaida { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public Nullable<int> IdNotaFiscalDeEntrada { get; set; }
    }
}
