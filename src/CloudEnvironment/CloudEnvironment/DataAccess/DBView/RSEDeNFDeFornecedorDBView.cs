/*
 * Maps view_RSEDeNFDeFornecedor rows, each pairing an IdNota with an IdArquivo, for LINQ to SQL
 * queries only, because no primary key is declared.
 */
namespace DataAccess.DBView {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	
	
	[Table(Name="view_RSEDeNFDeFornecedor")]
	public class RSEDeNFDeFornecedorDBView {
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdNota
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdArquivo
        {
            get;
            set;
        }
	}
}
