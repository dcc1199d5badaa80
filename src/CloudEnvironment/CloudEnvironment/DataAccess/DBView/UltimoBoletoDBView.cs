/*
 * Maps view_UltimoBoleto rows for LINQ to SQL queries. Each row links an IdContaAReceber to one
 * boleto, its NossoNumero and an IdContaCorrente.
 */
namespace DataAccess.DBView {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	
	
	[Table(Name="view_UltimoBoleto")]
	public class UltimoBoletoDBView {
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContaAReceber
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdBoleto
        {
            get;
            set;
        }
		
		/// <summary>
		/// A string, so its digits and any leading zeros are kept as stored.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string NossoNumero
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContaCorrente
        {
            get;
            set;
        }
	}
}
