/*
 * Maps rows of view_valorDeManutencaoDeAtivoFixo, one total value per IdManutencao, for read-only
 * LINQ to SQL queries; ValorTotal is non-nullable, so a NULL total makes the read throw.
 */
namespace DataAccess.DBView {
    [System.Data.Linq.Mapping.Table (Name = "view_valorDeManutencaoDeAtivoFixo")]
    public class ValorDeManutencaoDeAtivoFixoDBView {
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int IdManutencao { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public decimal ValorTotal { get; set; }

    }
}
