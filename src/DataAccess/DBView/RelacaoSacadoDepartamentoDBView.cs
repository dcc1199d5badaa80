/*
 * Maps rows of view_relacaoSacadoDepartamento for read-only LINQ to SQL queries, pairing IdSacado
 * with a department name held as text rather than as an id.
 */
namespace DataAccess.DBView {
    [System.Data.Linq.Mapping.Table (Name = "view_relacaoSacadoDepartamento")]
    public class RelacaoSacadoDepartamentoDBView {
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int IdSacado { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string NomeDoDepartamento { get; set; }
    }
}
