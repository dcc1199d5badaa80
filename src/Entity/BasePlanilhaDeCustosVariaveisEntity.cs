/*
 * Plain LINQ to SQL mapping of BasePlanilhaDeCustosVariaveis rows, using auto-properties without
 * change notification. No column is marked IsPrimaryKey, so LINQ to SQL can query these rows but
 * cannot insert, update or delete them through this class.
 */
using System.Data.Linq.Mapping;

namespace DataAccess.Entity {

    [Table(Name = "BasePlanilhaDeCustosVariaveis")]
    public class BasePlanilhaDeCustosVariaveisEntity {

        [Column]
        public int IdLavoura { get; set; }

        [Column]
        public string NomeDaCultura { get; set; }

        [Column]
        public int? IdCultura { get; set; }

        [Column]
        public string NomeDaVariedade { get; set; }

        [Column]
        public string CodigoDoTalhao { get; set; }

        [Column]
        public decimal AreaDaLavoura { get; set; }

        [Column]
        public int IdAnoAgricola { get; set; }

        [Column]
        public int IdFazenda { get; set; }

        [Column]
        public string Safra { get; set; }
    }
}
