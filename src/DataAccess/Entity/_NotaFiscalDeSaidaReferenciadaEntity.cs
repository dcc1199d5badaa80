/*
 * Maps rows of the NotaFiscalDeSaidaReferenciada table, each pairing an IdNota with a
 * ChaveDeAcesso string, using the same compare-then-notify setters as the other entities.
 * BOChanged can be attached to another object's PropertyChanged event so that this entity copies
 * the IdNota value whenever that object reports a change to it.
 */
#region 

using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Reflection;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Diagnostics;

using Infra.Attributes;

#endregion

namespace DataAccess.Entity {
	#region NotaFiscalDeSaidaReferenciadaEntity

	/// <summary>
		/// Table Name: NotaFiscalDeSaidaReferenciada
	/// </summary>
	[Table ( Name = @"NotaFiscalDeSaidaReferenciada" )]
	public class NotaFiscalDeSaidaReferenciadaEntity : Domain.entity.BasicEntity
	{
			#region Variables
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						Int32											_id;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						Byte[]											_timeStamp;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						Int32											_idNota;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						String											_chaveDeAcesso;
			#endregion
		
			#region Public Properties


			[Column( IsPrimaryKey = true, IsDbGenerated = true )]
			public override Int32 Id {
				get { return _id; }
				set {
					if ( _id != value ) {
						_id = value;
						OnPropertyChanged( NotaFiscalDeSaidaReferenciadaFields.Id );
					}
				}
			}
			
			/// <summary>
			/// Version column for change detection on update; compared by array reference below.
			/// </summary>
			[Column( IsVersion = true )]
			public override Byte[] TimeStamp {
				get { return _timeStamp; }
				set {
					if ( !Object.Equals( _timeStamp, value ) ) {
						_timeStamp = value;
						OnPropertyChanged( NotaFiscalDeSaidaReferenciadaFields.TimeStamp );
					}
				}
			}

			[Column]
			public Int32 IdNota {
				get { return _idNota; }
				set {
					if ( _idNota != value ) {
						_idNota = value;
						OnPropertyChanged( NotaFiscalDeSaidaReferenciadaFields.IdNota );
					}
				}
			}

			[Column]
			public String ChaveDeAcesso {
				get { return _chaveDeAcesso; }
				set {
					if ( !String.Equals( _chaveDeAcesso, value, StringComparison.Ordinal ) ) {
						_chaveDeAcesso = value;
						OnPropertyChanged( NotaFiscalDeSaidaReferenciadaFields.ChaveDeAcesso );
					}
				}
			}

			#endregion


/// <summary>
/// The signature matches PropertyChangedEventHandler, so this method can subscribe to a parent
/// object's PropertyChanged event and keep IdNota in step with it.
/// </summary>
public void BOChanged( object sender, PropertyChangedEventArgs e )
			{
				try
				{
					// Reads the sender's own IdNota by reflection and assigns it through the
					// setter, so an equal value raises no notification. If the sender has no such
					// property, or the value is null or not an int, the exception is swallowed and
					// IdNota keeps its old value.
					if ( e.PropertyName == @"IdNota" ) IdNota = (int)sender.GetType().GetProperty( e.PropertyName ).GetValue( sender, null );
				}
				catch { }
			}
	}
	#endregion
}
