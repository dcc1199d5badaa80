/*
 * Maps one row of the AtividadeAgricola table as a LINQ to SQL entity. Each column is backed by a
 * debugger-hidden field, and its setter calls SendPropertyChanged only when the value changes.
 * Several references and both dates are nullable, while IdLavoura, Ordem and Duracao always hold a
 * number. Nothing here links DataInicio, DataTermino and Duracao, so each is stored exactly as
 * set. The database generates Id, and TimeStamp is LINQ to SQL's concurrency check on update and
 * delete.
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
    [Table(Name = "AtividadeAgricola")]
    public class AtividadeAgricolaEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] _TimeStamp;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdLavoura;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Nome;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<int> _IdAtividadeMae;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _Ordem;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<System.DateTime> _DataInicio;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<System.DateTime> _DataTermino;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _Duracao;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<int> _IdOperador;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<int> _IdItemDeImobilizado;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<int> _IdItemDeImobilizado2;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _RecursoProprio;
		
		/// <summary>
		/// The database assigns this key on insert, and LINQ to SQL reads it back through this
		/// setter after the submit.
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
		/// Part of every update and delete WHERE clause. A row changed by someone else makes the
		/// submit fail with a change conflict, and the value is refreshed after each submit.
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
				// Reference comparison: a different array with the same bytes still calls
				// SendPropertyChanged.
				if ((object.Equals(this._TimeStamp, value) == false))
				{
					this._TimeStamp = value;
					this.SendPropertyChanged("TimeStamp");
				}
			}
		}
		
		[Column]
		public int IdLavoura
		{
			get
			{
				return this._IdLavoura;
			}
			set
			{
				if ((this._IdLavoura != value))
				{
					this._IdLavoura = value;
					this.SendPropertyChanged("IdLavoura");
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
		public System.Nullable<int> IdAtividadeMae
		{
			get
			{
				return this._IdAtividadeMae;
			}
			set
			{
				// Lifted nullable comparison: null to 7 and 7 to null are changes, and null to
				// null is not.
				if ((this._IdAtividadeMae != value))
				{
					this._IdAtividadeMae = value;
					this.SendPropertyChanged("IdAtividadeMae");
				}
			}
		}
		
		/// <summary>
		/// Stored as given. No uniqueness or sequence among sibling rows is enforced in this class.
		/// </summary>
		[Column]
		public int Ordem
		{
			get
			{
				return this._Ordem;
			}
			set
			{
				if ((this._Ordem != value))
				{
					this._Ordem = value;
					this.SendPropertyChanged("Ordem");
				}
			}
		}
		
		[Column]
		public System.Nullable<System.DateTime> DataInicio
		{
			get
			{
				return this._DataInicio;
			}
			set
			{
				// Lifted nullable comparison on dates. Clearing a set date to null is a change,
				// and two equal dates with different Kind compare equal because only ticks are
				// compared.
				if ((this._DataInicio != value))
				{
					this._DataInicio = value;
					this.SendPropertyChanged("DataInicio");
				}
			}
		}
		
		[Column]
		public System.Nullable<System.DateTime> DataTermino
		{
			get
			{
				return this._DataTermino;
			}
			set
			{
				if ((this._DataTermino != value))
				{
					this._DataTermino = value;
					this.SendPropertyChanged("DataTermino");
				}
			}
		}
		
		/// <summary>
		/// Independent of DataInicio and DataTermino. Changing either date leaves this value as it
		/// was.
		/// </summary>
		[Column]
		public int Duracao
		{
			get
			{
				return this._Duracao;
			}
			set
			{
				if ((this._Duracao != value))
				{
					this._Duracao = value;
					this.SendPropertyChanged("Duracao");
				}
			}
		}
		
		[Column]
		public System.Nullable<int> IdOperador
		{
			get
			{
				return this._IdOperador;
			}
			set
			{
				if ((this._IdOperador != value))
				{
					this._IdOperador = value;
					this.SendPropertyChanged("IdOperador");
				}
			}
		}
		
		[Column]
		public System.Nullable<int> IdItemDeImobilizado
		{
			get
			{
				return this._IdItemDeImobilizado;
			}
			set
			{
				if ((this._IdItemDeImobilizado != value))
				{
					this._IdItemDeImobilizado = value;
					this.SendPropertyChanged("IdItemDeImobilizado");
				}
			}
		}

        /// <summary>
        /// A separate nullable column from IdItemDeImobilizado, and no setter compares the two, so
        /// both may hold the same number.
        /// </summary>
        [Column]
        public System.Nullable<int> IdItemDeImobilizado2
        {
            get
            {
                return this._IdItemDeImobilizado2;
            }
            set
            {
                if ((this._IdItemDeImobilizado2 != value))
                {
                    this._IdItemDeImobilizado2 = value;
                    this.SendPropertyChanged("IdItemDeImobilizado2");
                }
            }
        }
		
		/// <summary>
		/// DbType declares the column as int rather than bit. LINQ to SQL therefore reads and
		/// writes this bool as an integer column value.
		/// </summary>
		[Column(DbType="int")]
		public bool RecursoProprio
		{
			get
			{
				return this._RecursoProprio;
			}
			set
			{
				if ((this._RecursoProprio != value))
				{
					this._RecursoProprio = value;
					this.SendPropertyChanged("RecursoProprio");
				}
			}
		}
    }
}
