/*
 * Represents one row of the ImpostoSobreNotaFiscal table for LINQ to SQL. It holds the IdNota,
 * TipoDeNota and IdImposto keys together with decimal rates, calculation bases and amounts. Every
 * setter stores the value and raises the inherited SendPropertyChanged only on a real change. The
 * amounts are stored as given, and no property computes one from another.
 * NotaFiscalDeServicosChanged can be attached to another object's property-change notifications so
 * that IdNota follows that object's Id.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;
using Domain.repository;
using System.Reflection;

namespace DataAccess.Entity
{
    /// <summary>
    /// Only the table name is explicit; columns take their property names because no
    /// ColumnAttribute sets Name.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="ImpostoSobreNotaFiscal")]
    public class ImpostoSobreNotaFiscalEntity : BasicEntity
    {

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _Id;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _TipoDeNota;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _IdNota;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _IdImposto;

        /// <summary>
        /// All the rate, base and amount fields are decimal, so values like 0.1 are held exactly,
        /// without binary floating-point rounding.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _Aliquota;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _PercentagemRetencao;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _BaseDeCalculoDoImposto;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _BaseDeCalculoDaRetencao;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _ValorDevido;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _ValorRetido;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _AliquotaFormacaoDePreco;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _ValorFormacaoDePreco;

        /// <summary>
        /// This key is generated by the database: LINQ to SQL omits it from inserts and loads the
        /// generated value back. Until then it stays at its default of 0 unless set.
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
        /// This is the version column for LINQ to SQL optimistic concurrency. The Object.Equals
        /// test compares array references, so any new array instance notifies.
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
                if ((Object.Equals(this._TimeStamp, value) == false))
                {
                    this._TimeStamp = value;
                    this.SendPropertyChanged("TimeStamp");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string TipoDeNota
        {
            get
            {
                return this._TipoDeNota;
            }
            set
            {
                // The test is ordinal and case-sensitive: "A" and "a" differ, as do null and "",
                // so either change notifies.
                if ((string.Equals(this._TipoDeNota, value) == false))
                {
                    this._TipoDeNota = value;
                    this.SendPropertyChanged("TipoDeNota");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdNota
        {
            get
            {
                return this._IdNota;
            }
            set
            {
                // IdNota is also set by NotaFiscalDeServicosChanged. Assigning the same number
                // again, from either path, sends no notification.
                if ((this._IdNota != value))
                {
                    this._IdNota = value;
                    this.SendPropertyChanged("IdNota");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdImposto
        {
            get
            {
                return this._IdImposto;
            }
            set
            {
                if ((this._IdImposto != value))
                {
                    this._IdImposto = value;
                    this.SendPropertyChanged("IdImposto");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal Aliquota
        {
            get
            {
                return this._Aliquota;
            }
            set
            {
                // Decimal equality compares numeric value and ignores scale. Replacing 5.0m with
                // 5.00m is not a change and raises nothing, and the stored value keeps its 5.0m
                // scale.
                if ((this._Aliquota != value))
                {
                    this._Aliquota = value;
                    this.SendPropertyChanged("Aliquota");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal PercentagemRetencao
        {
            get
            {
                return this._PercentagemRetencao;
            }
            set
            {
                if ((this._PercentagemRetencao != value))
                {
                    this._PercentagemRetencao = value;
                    this.SendPropertyChanged("PercentagemRetencao");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal BaseDeCalculoDoImposto
        {
            get
            {
                return this._BaseDeCalculoDoImposto;
            }
            set
            {
                if ((this._BaseDeCalculoDoImposto != value))
                {
                    this._BaseDeCalculoDoImposto = value;
                    this.SendPropertyChanged("BaseDeCalculoDoImposto");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal BaseDeCalculoDaRetencao
        {
            get
            {
                return this._BaseDeCalculoDaRetencao;
            }
            set
            {
                if ((this._BaseDeCalculoDaRetencao != value))
                {
                    this._BaseDeCalculoDaRetencao = value;
                    this.SendPropertyChanged("BaseDeCalculoDaRetencao");
                }
            }
        }

        /// <summary>
        /// ValorDevido changes only when assigned. Nothing here recomputes it when Aliquota or
        /// BaseDeCalculoDoImposto change, and the same holds for ValorRetido and the retention
        /// fields.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal ValorDevido
        {
            get
            {
                return this._ValorDevido;
            }
            set
            {
                if ((this._ValorDevido != value))
                {
                    this._ValorDevido = value;
                    this.SendPropertyChanged("ValorDevido");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal ValorRetido
        {
            get
            {
                return this._ValorRetido;
            }
            set
            {
                if ((this._ValorRetido != value))
                {
                    this._ValorRetido = value;
                    this.SendPropertyChanged("ValorRetido");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal AliquotaFormacaoDePreco
        {
            get
            {
                return this._AliquotaFormacaoDePreco;
            }
            set
            {
                if ((this._AliquotaFormacaoDePreco != value))
                {
                    this._AliquotaFormacaoDePreco = value;
                    this.SendPropertyChanged("AliquotaFormacaoDePreco");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal ValorFormacaoDePreco
        {
            get
            {
                return this._ValorFormacaoDePreco;
            }
            set
            {
                if ((this._ValorFormacaoDePreco != value))
                {
                    this._ValorFormacaoDePreco = value;
                    this.SendPropertyChanged("ValorFormacaoDePreco");
                }
            }
        }

        #region Controle de notificações
        /// <summary>
        /// This method matches the PropertyChangedEventHandler signature, so it can be attached to
        /// another object's PropertyChanged event. It reacts only to that object's Id and copies
        /// the current value into IdNota, keeping this row pointing at its sender's key.
        /// </summary>
        public void NotaFiscalDeServicosChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Every other property name falls through the switch and is ignored.
                case "Id":
                // The value is read by reflection at handling time, so it is the sender's current
                // Id. For example, when the sender's Id becomes 42, IdNota is set to 42 and, if it
                // was not 42 already, raises its own IdNota notification. A sender with no public
                // Id property makes GetProperty return null, and the call throws
                // NullReferenceException; an Id that is not an int fails the cast with
                // InvalidCastException.
                IdNota = (int) sender.GetType().GetProperty("Id").GetValue(sender,null);
                break;
            }
        }
        #endregion
    }
}
