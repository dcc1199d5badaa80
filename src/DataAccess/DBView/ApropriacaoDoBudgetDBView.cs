/*
 * Maps each row of the database object view_apropriacaoDoBudget onto an object that LINQ to SQL
 * fills from query results, one property per column, with no logic of its own. No member is marked
 * IsPrimaryKey, so LINQ to SQL treats the type as read-only and rejects insert, update or delete
 * through a Table of it. UpdateCheck.Never keeps each column out of concurrency checks.
 */
namespace DataAccess.DBView {
    /// <summary>
    /// The Name must match the database object exactly, and each Column without a Name binds to the
    /// column spelled like its property.
    /// </summary>
    [System.Data.Linq.Mapping.Table(Name = "view_apropriacaoDoBudget")]
    public class ApropriacaoDoBudgetDBView {
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int IdApropriacao { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int IdEmpresa { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string Origem { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int IdOrigem { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int IdContaDoBudget { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string NomeDaConta { get; set; }

        /// <summary>
        /// Nullable, so a row may carry no current account. A NULL in any of this type's
        /// non-nullable int, DateTime or decimal columns makes LINQ to SQL throw while reading the
        /// row.
        /// </summary>
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int? IdContaCorrente { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string NomeDaContaCorrente { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public System.DateTime Data { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string Natureza { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string NomeDoFavorecido { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string Descricao { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public decimal Percentagem { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public decimal Valor { get; set; }
    }
}
