/*
 * Maps view_recebimentoDeTitulo rows, one object per row, for LINQ to SQL queries. The row splits
 * an amount into principal, interest, fine, other additions, exchange variation and discounts,
 * alongside a received total. With no primary key declared, the type is query-only.
 */
namespace DataAccess.DBView {
	using System;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	
	
	[Table(Name="view_recebimentoDeTitulo")]
	public class RecebimentoDeTituloDBView {
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContaAReceber
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public System.DateTime DataDoUltimoRecebimento
        {
            get;
            set;
        }
		
		/// <summary>
		/// Each component is a non-nullable decimal, so the view has to supply a value, possibly
		/// zero, rather than NULL for every one of them.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorPrincipal
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDosJuros
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDaMulta
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDeOutrosAcrescimos
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDaVariacaoCambial
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDosDescontos
        {
            get;
            set;
        }
		
		/// <summary>
		/// Read directly from the view. This type does not compute ValorRecebido from the component
		/// values above, so whatever relation holds between them is defined by the view.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorRecebido
        {
            get;
            set;
        }
	}
}
