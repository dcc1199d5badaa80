/*
 * Maps the ZeramentoDeHorimetroOdometro table as a writable LINQ to SQL entity with a
 * database-generated key and a version column. Each setter raises OnPropertyChanged only when the
 * new value differs from the stored one.
 */
namespace DataAccess.Entity
{
	using System;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Diagnostics;
	
	
	[Table(Name = "ZeramentoDeHorimetroOdometro")]
	public class ZeramentoDeHorimetroOdometroEntity : Domain.entity.BasicEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int id;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] timeStamp;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int idItemDeImobilizado;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime dataDeReferencia;
		
		/// <summary>
		/// LINQ to SQL needs this parameterless constructor to create instances when materializing
		/// rows.
		/// </summary>
		public ZeramentoDeHorimetroOdometroEntity()
		{
		}

		/// <summary>
		/// IsDbGenerated means the database assigns Id on insert, and LINQ to SQL writes it back
		/// here after SubmitChanges.
		/// </summary>
		[Column(IsPrimaryKey=true, IsDbGenerated=true)]
		public override int Id
		{
			get
			{
				return this.id;
			}
			set
			{
				if ((id != value))
				{
					this.id = value;
					OnPropertyChanged(PropertyChangedEventArgsCache.Id);
				}
			}
		}
		
		/// <summary>
		/// IsVersion makes LINQ to SQL compare this value when updating or deleting, then refresh
		/// it afterwards.
		/// </summary>
		[Column(IsVersion=true)]
		public override byte[] TimeStamp
		{
			get
			{
				return this.timeStamp;
			}
			set
			{
				// object.Equals on arrays compares references, so a new array with identical bytes
				// still counts as a change and raises the notification.
				if ((object.Equals(timeStamp, value) == false))
				{
					this.timeStamp = value;
					OnPropertyChanged(PropertyChangedEventArgsCache.TimeStamp);
				}
			}
		}
		
		[Column()]
		public int IdItemDeImobilizado
		{
			get
			{
				return this.idItemDeImobilizado;
			}
			set
			{
				if ((idItemDeImobilizado != value))
				{
					this.idItemDeImobilizado = value;
					OnPropertyChanged(PropertyChangedEventArgsCache.IdItemDeImobilizado);
				}
			}
		}
		
		[Column()]
		public DateTime DataDeReferencia
		{
			get
			{
				return this.dataDeReferencia;
			}
			set
			{
				if ((DateTime.Equals(dataDeReferencia, value) == false))
				{
					this.dataDeReferencia = value;
					OnPropertyChanged(PropertyChangedEventArgsCache.DataDeReferencia);
				}
			}
		}
	}
}
