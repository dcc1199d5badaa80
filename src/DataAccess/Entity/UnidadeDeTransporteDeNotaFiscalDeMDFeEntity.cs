/*
 * Maps one row of the UnidadeDeTransporteDeNotaFiscalDeMDFe table for LINQ to SQL. Each property
 * setter stores a new value only when it differs from the current one and then calls
 * SendPropertyChanged with that property's name. BOChanged can be attached to another object's
 * PropertyChanged event so that this entity copies that object's IdNotaFiscal.
 */
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Reflection;
using System.ComponentModel;
using System.Data.Linq;
using System.Timers;
using Domain.entity;

namespace DataAccess.Entity {
  [Table(Name = "UnidadeDeTransporteDeNotaFiscalDeMDFe")]
  public class UnidadeDeTransporteDeNotaFiscalDeMDFeEntity : BasicEntity {
    public UnidadeDeTransporteDeNotaFiscalDeMDFeEntity() {}

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    private int _id;
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    private byte[] _timeStamp;
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    private int _idNotaFiscal;
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    private int _tipoDeUnidade;
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    private string _identificacaoDaUnidade;
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    private decimal _quantidadeRateada;
    /// <summary>
    /// The database generates the key, so LINQ to SQL fills Id after the insert.
    /// </summary>
    [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
    public override int Id {
      get {
        return this._id;
      }
      set {
        if ((this._id != value)) {
          this._id = value;
          this.SendPropertyChanged(PropertyNames.Id);
        }
      }
    }
    
    /// <summary>
    /// LINQ to SQL checks this version column to detect concurrent updates. object.Equals compares
    /// array references, so a new array with identical bytes still counts as a change.
    /// </summary>
    [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
    public override byte[] TimeStamp {
      get {
        return this._timeStamp;
      }
      set {
        if ((object.Equals(this._timeStamp, value) == false)) {
          this._timeStamp = value;
          this.SendPropertyChanged(PropertyNames.TimeStamp);
        }
      }
    }
    
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
    public int IdNotaFiscal {
      get {
        return this._idNotaFiscal;
      }
      set {
        if ((this._idNotaFiscal != value)) {
          this._idNotaFiscal = value;
          this.SendPropertyChanged(PropertyNames.IdNotaFiscal);
        }
      }
    }
    
    /// <summary>
    /// The column is smallint, so stored values must fit in -32768..32767 even though the property
    /// is int.
    /// </summary>
    [global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
    public int TipoDeUnidade {
      get {
        return this._tipoDeUnidade;
      }
      set {
        if ((this._tipoDeUnidade != value)) {
          this._tipoDeUnidade = value;
          this.SendPropertyChanged(PropertyNames.TipoDeUnidade);
        }
      }
    }
    
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
    public string IdentificacaoDaUnidade {
      get {
        return this._identificacaoDaUnidade;
      }
      set {
        // The static string.Equals treats two nulls as equal, so setting null again raises no
        // notification.
        if ((string.Equals(this._identificacaoDaUnidade, value) == false)) {
          this._identificacaoDaUnidade = value;
          this.SendPropertyChanged(PropertyNames.IdentificacaoDaUnidade);
        }
      }
    }
    
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
    public decimal QuantidadeRateada {
      get {
        return this._quantidadeRateada;
      }
      set {
        // Decimal comparison is by value, so replacing 1.0 with 1.00 raises no notification.
        if ((this._quantidadeRateada != value)) {
          this._quantidadeRateada = value;
          this.SendPropertyChanged(PropertyNames.QuantidadeRateada);
        }
      }
    }

    /// <summary>
    /// The signature matches PropertyChangedEventHandler, and only changes to IdNotaFiscal are
    /// acted on.
    /// </summary>
    public void BOChanged(object sender, PropertyChangedEventArgs e)
    {
      string nome = e.PropertyName;
      if (nome != "IdNotaFiscal")
        return;

      try
      {
        object objeto = sender;

        // Reflection lets the sender be any type with an IdNotaFiscal property. If that property
        // is missing or is not an int, the exception is swallowed and the current value stays.
        this.IdNotaFiscal = (int)objeto.GetType().GetProperty("IdNotaFiscal").GetValue(objeto, null);
      }
      catch { }
    }    
  }
}
