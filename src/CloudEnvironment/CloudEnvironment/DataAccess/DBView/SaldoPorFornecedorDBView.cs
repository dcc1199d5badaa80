/*
 * Maps view_saldoPorFornecedor rows, one per supplier, for LINQ to SQL reads. Each row holds
 * identifying text (name, CNPJ, CPF, category) and decimal totals. All figures come from the view,
 * and none is derived in this type.
 */
namespace DataAccess.DBView {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	
	
	[Table(Name="view_saldoPorFornecedor")]
	public class SaldoPorFornecedorDBView {
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdFornecedor
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoFornecedor
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string CnpjDoFornecedor
        {
            get;
            set;
        }
		
		/// <summary>
		/// Both CNPJ and CPF are separate string columns. This type does not choose between them or
		/// check that one is present.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string CpfDoFornecedor
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string Categoria
        {
            get;
            set;
        }
		
		/// <summary>
		/// SaldoAPagar, SaldoVencido and SaldoAVencer are each read independently. This type does
		/// not enforce that the last two add up to the first.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public decimal SaldoAPagar
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public decimal SaldoVencido
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public decimal SaldoAVencer
        {
            get;
            set;
        }
		
		/// <summary>
		/// The 15- and 30-day amounts are computed by the view. The windows they cover are not set
		/// here.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorPago15Dias
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorPago30Dias
        {
            get;
            set;
        }
	}
}
