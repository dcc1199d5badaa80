/*
 * Maps rows of the ContratoDeServicos table to LINQ to SQL objects, one property per column. Each
 * setter stores the value and calls the inherited SendPropertyChanged only when it differs from
 * the stored one. Id and TimeStamp override BasicEntity members and carry the key and row-version
 * mappings, and the other columns take their names from their properties. Nullable properties map
 * columns that may hold NULL. The DateTime, int and bool properties always hold a value, so a
 * fresh instance starts at their defaults, such as DateTime.MinValue, 0 and false.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="ContratoDeServicos")]
	public class ContratoDeServicosEntity : BasicEntity
	{
		
		private int _Id;
		
		private byte[] _TimeStamp;
		
		private System.DateTime _DataContratacao;
		
		private int _IdEmpresa;
		
		private int _IdUnidadeDeNegocio;
		
		private int _IdCliente;
		
		private Nullable<int> _IdRepresentante;
		
		private string _NumeroContrato;
		
		/// <summary>
		/// DataInicio and DataTermino are stored independently, and no setter checks their order
		/// against each other.
		/// </summary>
		private System.DateTime _DataInicio;
		
		private System.DateTime _DataTermino;
		
		private string _Observacao;
		
		private bool _Ativo;
		
		private string _NomeDoProjeto;
		
		private string _SituacaoDoProjeto;
		
		private string _NomeDoIndiceDeReajuste;
		
		private Nullable<System.DateTime> _DataDoUltimoReajuste;
		
		private string _FormaDeCobranca;

		/// <summary>
		/// IsDbGenerated means the database assigns the key on insert, and LINQ to SQL reads it
		/// back into this property afterwards. A new instance keeps zero until the insert is
		/// submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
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
		/// IsVersion marks the row-version column that LINQ to SQL compares in update and delete
		/// statements to detect concurrent changes.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public System.DateTime DataContratacao
		{
			get
			{
				return this._DataContratacao;
			}
			set
			{
				// DateTime != compares ticks only, so two values with the same ticks but a
				// different Kind count as equal and send nothing.
				if ((this._DataContratacao != value))
				{
					this._DataContratacao = value;
					this.SendPropertyChanged("DataContratacao");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public int IdEmpresa
		{
			get
			{
				return this._IdEmpresa;
			}
			set
			{
				if ((this._IdEmpresa != value))
				{
					this._IdEmpresa = value;
					this.SendPropertyChanged("IdEmpresa");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public int IdUnidadeDeNegocio
		{
			get
			{
				return this._IdUnidadeDeNegocio;
			}
			set
			{
				if ((this._IdUnidadeDeNegocio != value))
				{
					this._IdUnidadeDeNegocio = value;
					this.SendPropertyChanged("IdUnidadeDeNegocio");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public int IdCliente
		{
			get
			{
				return this._IdCliente;
			}
			set
			{
				if ((this._IdCliente != value))
				{
					this._IdCliente = value;
					this.SendPropertyChanged("IdCliente");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public Nullable<int> IdRepresentante
		{
			get
			{
				return this._IdRepresentante;
			}
			set
			{
				// The lifted comparison treats null to null as no change, while null to any number
				// is a change.
				if ((this._IdRepresentante != value))
				{
					this._IdRepresentante = value;
					this.SendPropertyChanged("IdRepresentante");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string NumeroContrato
		{
			get
			{
				return this._NumeroContrato;
			}
			set
			{
				// string != compares contents, so an equal but separate string is no change. Null
				// and the empty string differ, so swapping one for the other sends a notification.
				if ((this._NumeroContrato != value))
				{
					this._NumeroContrato = value;
					this.SendPropertyChanged("NumeroContrato");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public System.DateTime DataInicio
		{
			get
			{
				return this._DataInicio;
			}
			set
			{
				if ((this._DataInicio != value))
				{
					this._DataInicio = value;
					this.SendPropertyChanged("DataInicio");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public System.DateTime DataTermino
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string Observacao
		{
			get
			{
				return this._Observacao;
			}
			set
			{
				if ((this._Observacao != value))
				{
					this._Observacao = value;
					this.SendPropertyChanged("Observacao");
				}
			}
		}
		
		/// <summary>
		/// DbType declares the column as smallint instead of the bit type a bool maps to by
		/// default, and LINQ to SQL converts the bool to and from that integer column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
		public bool Ativo
		{
			get
			{
				return this._Ativo;
			}
			set
			{
				if ((this._Ativo != value))
				{
					this._Ativo = value;
					this.SendPropertyChanged("Ativo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string NomeDoProjeto
		{
			get
			{
				return this._NomeDoProjeto;
			}
			set
			{
				if ((this._NomeDoProjeto != value))
				{
					this._NomeDoProjeto = value;
					this.SendPropertyChanged("NomeDoProjeto");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string SituacaoDoProjeto
		{
			get
			{
				return this._SituacaoDoProjeto;
			}
			set
			{
				if ((this._SituacaoDoProjeto != value))
				{
					this._SituacaoDoProjeto = value;
					this.SendPropertyChanged("SituacaoDoProjeto");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string NomeDoIndiceDeReajuste
		{
			get
			{
				return this._NomeDoIndiceDeReajuste;
			}
			set
			{
				if ((this._NomeDoIndiceDeReajuste != value))
				{
					this._NomeDoIndiceDeReajuste = value;
					this.SendPropertyChanged("NomeDoIndiceDeReajuste");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public Nullable<System.DateTime> DataDoUltimoReajuste
		{
			get
			{
				return this._DataDoUltimoReajuste;
			}
			set
			{
				// The rule is the same as for IdRepresentante: clearing the date to null sends a
				// notification, and setting null again does not.
				if ((this._DataDoUltimoReajuste != value))
				{
					this._DataDoUltimoReajuste = value;
					this.SendPropertyChanged("DataDoUltimoReajuste");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string FormaDeCobranca
		{
			get
			{
				return this._FormaDeCobranca;
			}
			set
			{
				if ((this._FormaDeCobranca != value))
				{
					this._FormaDeCobranca = value;
					this.SendPropertyChanged("FormaDeCobranca");
				}
			}
		}
	}
}
