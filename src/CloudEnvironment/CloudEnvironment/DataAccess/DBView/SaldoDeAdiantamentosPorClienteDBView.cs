/*
 * Maps view_saldoDeAdiantamentosPorCliente rows, one value per company and client, together with a
 * RaizDoCnpj string, for LINQ to SQL queries only.
 */
namespace DataAccess.DBView {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	
	
	[Table(Name="view_saldoDeAdiantamentosPorCliente")]
	public class SaldoDeAdiantamentosPorClienteDBView {
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdEmpresa
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdCliente
        {
            get;
            set;
        }
		
		/// <summary>
		/// Kept as a string, so formatting and any leading zeros are preserved exactly as the view
		/// returns them.
		/// </summary>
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
