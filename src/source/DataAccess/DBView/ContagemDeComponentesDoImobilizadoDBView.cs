/*
 * Maps rows of view_contagemDeComponentesDoImobilizado to IdItem and NumeroDeComponentes pairs for
 * LINQ to SQL reads.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    [Table(Name = "view_contagemDeComponentesDoImobilizado")]
    public class ContagemDeComponentesDoImobilizadoDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdItem { get; set; }

        /// <summary>
        /// This is a non-nullable int, so a NULL from the view throws instead of reading as zero.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int NumeroDeComponentes { get; set; }
    }
}
