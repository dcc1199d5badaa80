/*
 * Maps rows of view_contabilizacaoDeContaAPagar to an id, a Tipo text and a decimal amount for
 * LINQ to SQL reads.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    [Table(Name = "view_contabilizacaoDeContaAPagar")]
    public class ContabilizacaoDeContaAPagarDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContaAPagar { get; set; }

        /// <summary>
        /// No key stops one IdContaAPagar from appearing on several rows, so a sum per id may span
        /// several Tipo values.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Tipo { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorContabilizado { get; set; }
    }
}
