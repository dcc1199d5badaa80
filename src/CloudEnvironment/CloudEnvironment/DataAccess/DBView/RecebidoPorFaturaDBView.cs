/*
 * Maps view_RecebidoPorFatura rows, each holding an IdFatura, a ValorRecebido and a
 * DataRecebimento, for LINQ to SQL reads. The decimal and DateTime properties are non-nullable, so
 * the view must never return NULL in those columns.
 */
namespace DataAccess.DBView {
	using System;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	
	
	[Table(Name="view_RecebidoPorFatura")]
	public class RecebidoPorFaturaDBView {
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdFatura
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorRecebido
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public System.DateTime DataRecebimento
        {
            get;
            set;
        }
	}
}
