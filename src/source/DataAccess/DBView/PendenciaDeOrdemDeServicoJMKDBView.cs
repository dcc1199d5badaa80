/*
 * Maps rows of the view_pendenciaDeOrdemDeServicoDORNEVO view to LINQ to SQL objects that pair an
 * order id with a text description.
 */
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    [Table(Name = "view_pendenciaDeOrdemDeServicoDORNEVO")]
    public class PendenciaDeOrdemDeServicoJMKDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdOrdem { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Descricao { get; set; }
    }
}
