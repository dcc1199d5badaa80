/*
 * Maps rows of view_integracaoDeContaAPagar to IdContaAPagar and decimal ValorIntegrado pairs for
 * LINQ to SQL reads.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    [Table(Name = "view_integracaoDeContaAPagar")]
    public class IntegracaoDeContaAPagarDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContaAPagar { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorIntegrado { get; set; }
    }
}
