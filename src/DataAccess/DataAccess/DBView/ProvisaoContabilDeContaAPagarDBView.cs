/*
 * Read-only LINQ to SQL mapping of view_provisaoContabilDeContaAPagar. It links each IdContaAPagar
 * to lancamento, partida and conta contabil ids, plus Historico and Valor. With no primary key
 * declared, rows can only be queried.
 */
using System.Data.Linq.Mapping;


namespace DataAccess.DBView
{
    [Table(Name = "view_provisaoContabilDeContaAPagar")]
    public class ProvisaoContabilDeContaAPagarDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContaAPagar { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdLancamento { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdPartida { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContaContabil { get; set; }
        
        /// <summary>
        /// These three ids are nullable, so a row loads with any of them absent. IdContaContabil
        /// and Valor must never be NULL.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdClienteFornecedor { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdUnidadeDeNegocio { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdCentroDeCusto { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Historico { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal Valor { get; set; }
    }
}
