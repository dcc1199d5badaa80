/*
 * Maps each row of view_razao onto an object for LINQ to SQL. Each property is a mapped column
 * whose database name is the property name, because no Name is given. UpdateCheck.Never keeps
 * every column out of optimistic concurrency checks. With no primary key declared, the type can be
 * queried but not changed.
 */
namespace DataAccess.DBView {
	using System;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	
	
	[Table(Name="view_razao")]
	public class RazaoDBView {
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdPartida
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdLancamento
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdAnoAgricola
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
        public int IdClienteFornecedor
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContaContabil
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int CodigoReduzido
        {
            get;
            set;
        }
		
		/// <summary>
		/// Nullable, so a NULL from the view materializes as null. The non-nullable int columns,
		/// such as IdContaContabil, make LINQ to SQL throw while reading rows if the view ever
		/// returns NULL for them.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public Nullable<int> IdCentroDeCusto
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public Nullable<int> IdUnidadeDeNegocio
        {
            get;
            set;
        }
		
		/// <summary>
		/// A non-nullable DateTime, so the view must always supply a date for this column.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public System.DateTime DataReferencia
        {
            get;
            set;
        }
		
		/// <summary>
		/// DbType Int declares the column as an integer in the database while the property is a
		/// bool, so LINQ to SQL converts the value when it reads each row.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never, DbType="Int")]
        public bool IsPrevisao
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string Origem
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroDocumento
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string Historico
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string Natureza
        {
            get;
            set;
        }
		
		/// <summary>
		/// Valor is read as the view returns it. Nothing in this type applies Natureza to its sign
		/// or meaning.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public decimal Valor
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string TipoDeVinculo
        {
            get;
            set;
        }
		
		/// <summary>
		/// Nothing in this type links IdVinculo to TipoDeVinculo. Each is read as the view supplies
		/// it, and IdVinculo may be null.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public Nullable<int> IdVinculo
        {
            get;
            set;
        }
	}
}
