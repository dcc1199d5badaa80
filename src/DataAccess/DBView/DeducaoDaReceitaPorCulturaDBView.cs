/*
 * Maps rows of view_deducoesDaReceitaPorCultura for read-only LINQ to SQL queries, with one
 * decimal value keyed by agricultural year, ledger account, business unit and culture ids. The
 * mapped name uses the plural form, so renaming the class leaves the mapping unchanged.
 */
namespace DataAccess.DBView {
    [System.Data.Linq.Mapping.Table (Name = "view_deducoesDaReceitaPorCultura")]
    public class DeducaoDaReceitaPorCulturaDBView {
        /// <summary>
        /// All four ids are non-nullable, so a NULL in any of them makes LINQ to SQL throw when it
        /// reads the row.
        /// </summary>
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int IdAnoAgricola { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int IdContaContabil { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int IdUnidadeDeNegocio { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int IdCultura { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public decimal Valor { get; set; }
    }
}
