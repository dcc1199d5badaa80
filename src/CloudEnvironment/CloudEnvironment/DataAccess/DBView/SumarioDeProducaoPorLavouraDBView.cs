/*
 * Maps view_sumarioDeProducaoPorLavoura rows, each an IdLavoura with an integer Producao, for LINQ
 * to SQL reads without a primary key.
 */
namespace DataAccess.DBView {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	
	
	[Table(Name="view_sumarioDeProducaoPorLavoura")]
	public class SumarioDeProducaoPorLavouraDBView {
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdLavoura
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int Producao
        {
            get;
            set;
        }
	}
}
