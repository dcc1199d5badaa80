/*
 * Maps view_situacaoDeBoleto rows, each giving a Situacao string for an idBoleto, for LINQ to SQL
 * queries only.
 */
namespace DataAccess.DBView {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	
	
	[Table(Name="view_situacaoDeBoleto")]
	public class SituacaoDeBoletoDBView {
		
		/// <summary>
		/// The lower-case property name is also the column name LINQ to SQL uses, since the
		/// attribute gives no Name.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int idBoleto
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string Situacao
        {
            get;
            set;
        }
	}
}
