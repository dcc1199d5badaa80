/*
 * Maps view_retiradaDeInsumo rows for LINQ to SQL reads. Each row keys a service order and a stock
 * item, with withdrawn and returned quantities and values. No primary key is declared.
 */
namespace DataAccess.DBView {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	
	
	[Table(Name="view_retiradaDeInsumo")]
	public class RetiradaDeInsumoDBView {
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdOrdemDeServico
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdItemDeEstoque
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public decimal QuantidadeRetirada
        {
            get;
            set;
        }
		
		/// <summary>
		/// Quantities and values come in withdrawn/returned pairs. No net figure is computed here;
		/// for example, 10 withdrawn and 3 returned would net 7 only if subtracted elsewhere.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public decimal QuantidadeDevolvida
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorRetirado
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDevolvido
        {
            get;
            set;
        }
	}
}
