/*
 * Maps view_saldoDeAdiantamentosPorFornecedor rows for LINQ to SQL reads. Each row ties an advance
 * account, a company and a holder to a RaizDoCnpj string and a decimal value. No column is a
 * primary key.
 */
namespace DataAccess.DBView {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	
	
	[Table(Name="view_saldoDeAdiantamentosPorFornecedor")]
	public class SaldoDeAdiantamentosPorFornecedorDBView {
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContaDeAdiantamento
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdEmpresa
        {
            get;
            set;
        }
		
		/// <summary>
		/// IdTitular is read as a plain int. This type does not relate it to IdContaDeAdiantamento.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdTitular
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string RaizDoCnpj
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public decimal Valor
        {
            get;
            set;
        }
	}
}
