/*
 * Maps view_relacaoContaAReceberContratoDeServicos rows, each linking an IdContaAReceber to an
 * IdContrato, for LINQ to SQL queries only.
 */
namespace DataAccess.DBView {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	
	
	[Table(Name="view_relacaoContaAReceberContratoDeServicos")]
	public class RelacaoContaAReceberContratoDeServicosDBView {
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContaAReceber
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContrato
        {
            get;
            set;
        }
	}
}
