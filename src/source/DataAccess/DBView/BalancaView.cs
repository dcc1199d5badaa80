/*
 * Maps each row of the database view view_balanca to this class for LINQ to SQL reads, with both
 * columns read as int.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    [Table(Name = "view_balanca")]
    public class BalancaView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int idBalanca { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int NumeroDoUltimoTicket { get; set; }
    }
}
