/*
 * Maps view_saldoDeOrdemDeCompra rows for LINQ to SQL queries. Each row carries an order id
 * together with one order item, its unit, prices, and ordered and received quantities. Nothing is
 * computed here; the remaining balance, if needed, must be derived from the mapped columns.
 */
namespace DataAccess.DBView {
	using System;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	
	
	[Table(Name="view_saldoDeOrdemDeCompra")]
	public class SaldoDeOrdemDeCompraDBView {
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdOrdem
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public System.DateTime DataDeElaboracao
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
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdFornecedor
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroDoPedido
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdMoeda
        {
            get;
            set;
        }
		
		/// <summary>
		/// Each row holds both the order id and an item id, so several rows can share one IdOrdem.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdItemDeOrdem
        {
            get;
            set;
        }
		
		/// <summary>
		/// Nullable, unlike the other ids, so an item with no stock link reads as null. Nome and
		/// the unit columns still describe it.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public Nullable<int> IdItemDeEstoque
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdUnidadeDeMedida
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string Nome
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string AbreviaturaDaUnidade
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public decimal PrecoUnitario
        {
            get;
            set;
        }
		
		/// <summary>
		/// The view returns this column as float. LINQ to SQL converts it to decimal on read, so it
		/// carries float precision rather than the exact decimal digits of PrecoUnitario.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never, DbType="float")]
        public decimal ValorUnitarioMedio
        {
            get;
            set;
        }
		
		/// <summary>
		/// No outstanding quantity is computed here. For example, 100 ordered and 40 received would
		/// leave 60 only after a subtraction done by a caller.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public decimal QuantidadeOrdem
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public decimal QuantidadeRecebida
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
	}
}
