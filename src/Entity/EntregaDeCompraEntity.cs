/*
 * Maps the EntregaDeCompra table to an object through LINQ to SQL. Besides the generated Id and
 * the version stamp, each record holds two int columns, a quantity and a unit price. Each setter
 * writes its private field and calls the inherited SendPropertyChanged with the matching
 * PropertyNames entry, but only when the new value differs from the stored one.
 */
namespace DataAccess.Entity {
    using System.Data.Linq.Mapping;
    using System.Diagnostics;
    using Domain.entity;


    [Table(Name="EntregaDeCompra")]
    public class EntregaDeCompraEntity : BasicEntity {
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdItemDeOrdemDeCompra;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdItemDeNotaFiscalDeFornecedor;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _Quantidade;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _PrecoUnitario;

        /// <summary>
        /// IsDbGenerated keeps Id out of INSERT statements, and the value the database assigns is
        /// copied in after submitting.
        /// </summary>
        [Column(IsPrimaryKey=true, IsDbGenerated=true)]
        public override int Id {
            get {
                return this._Id;
            }
            set {
                if ((this._Id != value)) {
                    this._Id = value;
                    this.SendPropertyChanged(this.PropertyNames.Id);
                }
            }
        }

        [Column(IsVersion=true)]
        public override byte[] TimeStamp {
            get {
                return this._TimeStamp;
            }
            set {
                // Because arrays are compared by reference, reassigning the same instance does
                // nothing. Any other instance is stored and reported, even when its bytes are
                // equal.
                if ((object.Equals(this._TimeStamp, value) == false)) {
                    this._TimeStamp = value;
                    this.SendPropertyChanged(this.PropertyNames.TimeStamp);
                }
            }
        }
        
        [Column()]
        public int IdItemDeOrdemDeCompra {
            get {
                return this._IdItemDeOrdemDeCompra;
            }
            set {
                if ((this._IdItemDeOrdemDeCompra != value)) {
                    this._IdItemDeOrdemDeCompra = value;
                    this.SendPropertyChanged(this.PropertyNames.IdItemDeOrdemDeCompra);
                }
            }
        }
        
        [Column()]
        public int IdItemDeNotaFiscalDeFornecedor {
            get {
                return this._IdItemDeNotaFiscalDeFornecedor;
            }
            set {
                if ((this._IdItemDeNotaFiscalDeFornecedor != value)) {
                    this._IdItemDeNotaFiscalDeFornecedor = value;
                    this.SendPropertyChanged(this.PropertyNames.IdItemDeNotaFiscalDeFornecedor);
                }
            }
        }
        
        [Column()]
        public decimal Quantidade {
            get {
                return this._Quantidade;
            }
            set {
                // Decimal inequality compares value, not scale. Changing 5m to 5.000m leaves 5m
                // stored and reports nothing, while changing 5m to 5.001m stores and reports.
                if ((this._Quantidade != value)) {
                    this._Quantidade = value;
                    this.SendPropertyChanged(this.PropertyNames.Quantidade);
                }
            }
        }
        
        /// <summary>
        /// Without a DbType, this column's precision and scale come from LINQ to SQL's default
        /// mapping for decimal rather than being fixed here, unlike the decimal(12,6) column in
        /// CulturaEntity.
        /// </summary>
        [Column()]
        public decimal PrecoUnitario {
            get {
                return this._PrecoUnitario;
            }
            set {
                if ((this._PrecoUnitario != value)) {
                    this._PrecoUnitario = value;
                    this.SendPropertyChanged(this.PropertyNames.PrecoUnitario);
                }
            }
        }
    }
}
