/*
 * Maps rows of view_relacaoSacadoCliente, pairs linking an IdSacado to an IdCliente, for read-only
 * LINQ to SQL queries; nothing here stops one id from appearing in several pairs.
 */
namespace DataAccess.DBView {
    [System.Data.Linq.Mapping.Table (Name = "view_relacaoSacadoCliente")]
    public class RelacaoSacadoClienteDBView {
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int IdSacado { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int IdCliente { get; set; }
    }
}
