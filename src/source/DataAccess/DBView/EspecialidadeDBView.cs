/*
 * Maps each row of view_especialidade to a single string property for LINQ to SQL reads.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    [Table(Name = "view_especialidade")]
    public class EspecialidadeDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Especialidade { get; set; }
    }
}
