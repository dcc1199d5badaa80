/*
 * Maps each row of view_contagensPorRequisicaoDeCompra onto an object through LINQ to SQL
 * attributes. No column is marked as a primary key, so LINQ to SQL can query this type but refuses
 * to insert, update or delete through it.
 */
namespace DataAccess.DBView {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	
	
	[Table(Name="view_contagensPorRequisicaoDeCompra")]
	public class ContagensPorRequisicaoDeCompraDBView {
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdRequisicao
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int NumeroDeItens
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int NumeroDeItensComPrioridadeAlta
        {
            get;
            set;
        }
	}
}
