/*
 * Maps one row of the OrcamentoDORNEVO table through LINQ to SQL, with change-checked setters that
 * call the inherited SendPropertyChanged only when a value differs. Beyond the column properties,
 * BOChanged lets this entity follow another object's IdOrdem. When it is attached as a
 * PropertyChanged handler and that object reports IdOrdem, the value is read from the sender by
 * reflection and copied here. That copy in turn raises this entity's own notification if the value
 * differs.
 */
using System;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using Domain.entity;
using Domain.EntityReflection;

namespace DataAccess.Entity
{
	/// <summary>
	/// The class name and the table name differ: queries and inserts go to OrcamentoDORNEVO,
	/// exactly as written in this attribute.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="OrcamentoDORNEVO")]
	public class OrcamentoFrotasEntity : Domain.entity.BasicEntity
	{
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _Id;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private byte[] _TimeStamp;

		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _IdOrdem;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _CnpjDoCliente;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Nullable<int> _IdFornecedor;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _NumeroDaOS;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _NumeroDoOrcamento;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _CnpjDoFornecedor;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private decimal _ValorDasPecas;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private decimal _ValorDosServicos;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private decimal _ValorTotal;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _Sequencia;

    /// <summary>
    /// The database generates this key on insert, and it is written back through this setter
    /// afterwards.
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
                    this.SendPropertyChanged(FieldNames.Id);
				}
			}
		}
		
		/// <summary>
		/// LINQ to SQL compares this version column on update and delete. A mismatch raises a
		/// change conflict rather than overwriting the row.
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
				if ((global::System.Object.Equals(this._TimeStamp, value) == false))
				{
					this._TimeStamp = value;
					this.SendPropertyChanged(FieldNames.TimeStamp);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdOrdem
		{
			get
			{
				return this._IdOrdem;
			}
			set
			{
				if ((this._IdOrdem != value))
				{
					this._IdOrdem = value;
                    this.SendPropertyChanged(FieldNames.IdOrdem);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string CnpjDoCliente
		{
			get
			{
				return this._CnpjDoCliente;
			}
			set
			{
				// The comparison is ordinal, so values that differ only in case or formatting,
				// such as a CNPJ with and without punctuation, count as changes.
				if ((string.Equals(this._CnpjDoCliente, value, StringComparison.Ordinal) == false))
				{
					this._CnpjDoCliente = value;
                    this.SendPropertyChanged(FieldNames.CnpjDoCliente);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.Nullable<int> IdFornecedor
		{
			get
			{
				return this._IdFornecedor;
			}
			set
			{
				// Null to null is skipped. Moving from null to any number, or back to null,
				// notifies.
				if ((this._IdFornecedor != value))
				{
					this._IdFornecedor = value;
					this.SendPropertyChanged(FieldNames.IdFornecedor);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int NumeroDaOS
		{
			get
			{
				return this._NumeroDaOS;
			}
			set
			{
				if ((this._NumeroDaOS != value))
				{
					this._NumeroDaOS = value;
                    this.SendPropertyChanged(FieldNames.NumeroDaOS);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int NumeroDoOrcamento
		{
			get
			{
				return this._NumeroDoOrcamento;
			}
			set
			{
				if ((this._NumeroDoOrcamento != value))
				{
					this._NumeroDoOrcamento = value;
                    this.SendPropertyChanged(FieldNames.NumeroDoOrcamento);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string CnpjDoFornecedor
		{
			get
			{
				return this._CnpjDoFornecedor;
			}
			set
			{
				if ((string.Equals(this._CnpjDoFornecedor, value, StringComparison.Ordinal) == false))
				{
					this._CnpjDoFornecedor = value;
                    this.SendPropertyChanged(FieldNames.CnpjDoFornecedor);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal ValorDasPecas
		{
			get
			{
				return this._ValorDasPecas;
			}
			set
			{
				if ((this._ValorDasPecas != value))
				{
					this._ValorDasPecas = value;
                    this.SendPropertyChanged(FieldNames.ValorDasPecas);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal ValorDosServicos
		{
			get
			{
				return this._ValorDosServicos;
			}
			set
			{
				if ((this._ValorDosServicos != value))
				{
					this._ValorDosServicos = value;
                    this.SendPropertyChanged(FieldNames.ValorDosServicos);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal ValorTotal
		{
			get
			{
				return this._ValorTotal;
			}
			set
			{
				// ValorTotal is stored exactly as given. Nothing in this class derives it from
				// ValorDasPecas and ValorDosServicos, so the three agree only if callers set them
				// consistently.
				if ((this._ValorTotal != value))
				{
					this._ValorTotal = value;
                    this.SendPropertyChanged(FieldNames.ValorTotal);
				}
			}
		}

    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int Sequencia
		{
			get
			{
				return this._Sequencia;
			}
			set
			{
				if ((this._Sequencia != value))
				{
					this._Sequencia = value;
                    this.SendPropertyChanged(FieldNames.Sequencia);
				}
			}
		}

        /// <summary>
        /// This method has the shape of a PropertyChangedEventHandler. It reacts only to the name
        /// IdOrdem, so the sender must expose a public instance property named exactly IdOrdem.
        /// </summary>
        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            // The if governs the whole try statement, and every other property name is ignored.
            if(e.PropertyName == nameof(this.IdOrdem))
                try
                {
                    // The value is unboxed with (int), so a long property makes the cast throw,
                    // and so does a null int? value. Any failure is swallowed by the empty catch
                    // and IdOrdem stays unchanged, whether it comes from a null sender, a missing
                    // property or a bad cast. The assignment goes through the setter rather than
                    // the field, so this entity's own notification still fires.
                    this.IdOrdem = (int)sender.GetType().GetProperty(nameof(this.IdOrdem)).GetValue(sender, null);
                }
                catch
                { }
        }
	}
}
