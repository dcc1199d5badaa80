/*
 * Maps one row of the Arquivo table as a LINQ to SQL entity. The row stores a file's content in
 * Dados, together with columns for name, extension, comments, size, document type, user, filing
 * time and origin. Each property stores the value in a hidden field and calls SendPropertyChanged
 * with its name only when the value differs from the stored one. IdPasta and IdOrigem are
 * nullable, so a row may have neither. The database generates Id, and TimeStamp is LINQ to SQL's
 * concurrency check for updates and deletes.
 */
using Constants.grid;
using Domain.attribute;
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;
using System.Data.SqlClient;

namespace DataAccess.Entity
{
    [Table(Name = "Arquivo")]
    public class ArquivoEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] _TimeStamp;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<int> _IdPasta;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Nome;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Extensao;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Comentarios;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _Tamanho;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] _Dados;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdTipoDeDocumento;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdUsuario;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.DateTime _ArquivadoEm;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Origem;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<int> _IdOrigem;
		
		/// <summary>
		/// LINQ to SQL leaves this database-generated key out of the INSERT and writes the new
		/// value back through this setter after the submit.
		/// </summary>
		[Column(IsPrimaryKey=true, IsDbGenerated=true)]
		public override int Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if ((this._Id != value))
				{
					this._Id = value;
					this.SendPropertyChanged("Id");
				}
			}
		}
		
		/// <summary>
		/// Updates and deletes include this version value in their WHERE clause. If another writer
		/// has changed the row, the submit fails with a change conflict, and each successful submit
		/// refreshes the value.
		/// </summary>
		[Column(IsVersion=true)]
		public override byte[] TimeStamp
		{
			get
			{
				return this._TimeStamp;
			}
			set
			{
				if ((object.Equals(this._TimeStamp, value) == false))
				{
					this._TimeStamp = value;
					this.SendPropertyChanged("TimeStamp");
				}
			}
		}
		
		[Column]
		public System.Nullable<int> IdPasta
		{
			get
			{
				return this._IdPasta;
			}
			set
			{
				// The nullable comparison is lifted: null to 3 is a change, 3 to null is a change,
				// and null to null is none.
				if ((this._IdPasta != value))
				{
					this._IdPasta = value;
					this.SendPropertyChanged("IdPasta");
				}
			}
		}
		
		[Column]
		public string Nome
		{
			get
			{
				return this._Nome;
			}
			set
			{
				if ((string.Equals(this._Nome, value) == false))
				{
					this._Nome = value;
					this.SendPropertyChanged("Nome");
				}
			}
		}

        [Column]
        public string Extensao
        {
            get
            {
                return this._Extensao;
            }
            set
            {
                if ((string.Equals(this._Extensao, value) == false))
                {
                    this._Extensao = value;
                    this.SendPropertyChanged("Extensao");
                }
            }
        }

        [Column]
        public string Comentarios
        {
            get
            {
                return this._Comentarios;
            }
            set
            {
                if ((string.Equals(this._Comentarios, value) == false))
                {
                    this._Comentarios = value;
                    this.SendPropertyChanged("Comentarios");
                }
            }
        }
		
		/// <summary>
		/// Tamanho is stored exactly as given. Nothing here computes it from Dados, so the two stay
		/// consistent only if callers set both.
		/// </summary>
		[Column]
		public int Tamanho
		{
			get
			{
				return this._Tamanho;
			}
			set
			{
				if ((this._Tamanho != value))
				{
					this._Tamanho = value;
					this.SendPropertyChanged("Tamanho");
				}
			}
		}
		
		/// <summary>
		/// The whole file content is an ordinary mapped column, so a query that returns
		/// ArquivoEntity loads these bytes with the rest of the row. The setter compares
		/// references, so assigning any new array calls SendPropertyChanged. Changing bytes inside
		/// the current array never reaches the setter.
		/// </summary>
		[Column]
		public byte[] Dados
		{
			get
			{
				return this._Dados;
			}
			set
			{
				// Reference equality: Equals on two arrays with identical bytes is false unless
				// they are the same instance.
				if ((object.Equals(this._Dados, value) == false))
				{
					this._Dados = value;
					this.SendPropertyChanged("Dados");
				}
			}
		}
		
		[Column]
		public int IdTipoDeDocumento
		{
			get
			{
				return this._IdTipoDeDocumento;
			}
			set
			{
				if ((this._IdTipoDeDocumento != value))
				{
					this._IdTipoDeDocumento = value;
					this.SendPropertyChanged("IdTipoDeDocumento");
				}
			}
		}
		
		[Column]
		public int IdUsuario
		{
			get
			{
				return this._IdUsuario;
			}
			set
			{
				if ((this._IdUsuario != value))
				{
					this._IdUsuario = value;
					this.SendPropertyChanged("IdUsuario");
				}
			}
		}

        /// <summary>
        /// Non-nullable, so every row carries a value here. An unset instance holds
        /// default(DateTime).
        /// </summary>
        [Column]
        public System.DateTime ArquivadoEm
        {
            get
            {
                return this._ArquivadoEm;
            }
            set
            {
                if ((this._ArquivadoEm != value))
                {
                    this._ArquivadoEm = value;
                    this.SendPropertyChanged("ArquivadoEm");
                }
            }
        }

        [Column]
        public string Origem
        {
            get
            {
                return this._Origem;
            }
            set
            {
                // Ordinal, case-sensitive comparison in which null and "" are different, so
                // changing Origem from null to "" calls SendPropertyChanged.
                if ((string.Equals(this._Origem, value) == false))
                {
                    this._Origem = value;
                    this.SendPropertyChanged("Origem");
                }
            }
        }

        [Column]
        public System.Nullable<int> IdOrigem
        {
            get
            {
                return this._IdOrigem;
            }
            set
            {
                // Lifted nullable comparison: only a real change between null and a number, or
                // between two different numbers, calls SendPropertyChanged.
                if ((this._IdOrigem != value))
                {
                    this._IdOrigem = value;
                    this.SendPropertyChanged("IdOrigem");
                }
            }
        }

    }
}
