/*
 * Maps a row of the ItemDeClassificacaoNoDestino table for LINQ to SQL as a BasicEntity whose
 * setters store a value and raise OnPropertyChanged only when it differs from the stored one. Id
 * and TimeStamp carry the generated key and the row version; the other properties hold two ids,
 * two int quantities, a decimal reading, a decimal percentage and a bool stored as smallint.
 * BOChanged has the shape of a PropertyChangedEventHandler, so it can be attached to another
 * object's PropertyChanged event. When that object reports IdItemDeConfirmacaoDeEntrega, BOChanged
 * reads the same-named value from it and copies it here through the normal setter.
 */
namespace DataAccess.Entity {
    
    
    [global::System.Data.Linq.Mapping.TableAttribute(Name="ItemDeClassificacaoNoDestino")]
    public class ItemDeClassificacaoNoDestinoEntity : global::Domain.entity.BasicEntity {
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _id;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private byte[] _timeStamp;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _idItemDeConfirmacaoDeEntrega;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _idVariavel;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _quantidadeBase;
        
        /// <summary>
        /// Decimal equality ignores scale. With 2.5m stored, assigning 2.50m counts as no change,
        /// so the stored 2.5m and its scale stay and nothing is raised; the same holds for
        /// _percentagemDesconto.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _leitura;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _percentagemDesconto;
        
        /// <summary>
        /// QuantidadeDesconto, PercentagemDesconto and IsDescontoFixado are not linked anywhere in
        /// this class; each setter changes only its own field, so keeping them consistent rests
        /// with whoever assigns them.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _quantidadeDesconto;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _isDescontoFixado;
        
        /// <summary>
        /// The database assigns the key on insert; LINQ to SQL omits it from the INSERT and then
        /// sets it through this setter, which raises the Id notification.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
        public override int Id {
            get {
                return this._id;
            }
            set {
                if ((this._id != value)) {
                    this._id = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.Id);
                }
            }
        }
        
        /// <summary>
        /// This is the row-version column used for optimistic concurrency on update and delete.
        /// Because != compares array references, a fresh array with identical bytes is still
        /// treated as a change.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
        public override byte[] TimeStamp {
            get {
                return this._timeStamp;
            }
            set {
                if ((this._timeStamp != value)) {
                    this._timeStamp = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.TimeStamp);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdItemDeConfirmacaoDeEntrega {
            get {
                return this._idItemDeConfirmacaoDeEntrega;
            }
            set {
                if ((this._idItemDeConfirmacaoDeEntrega != value)) {
                    this._idItemDeConfirmacaoDeEntrega = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.IdItemDeConfirmacaoDeEntrega);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdVariavel {
            get {
                return this._idVariavel;
            }
            set {
                if ((this._idVariavel != value)) {
                    this._idVariavel = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.IdVariavel);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int QuantidadeBase {
            get {
                return this._quantidadeBase;
            }
            set {
                if ((this._quantidadeBase != value)) {
                    this._quantidadeBase = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.QuantidadeBase);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal Leitura {
            get {
                return this._leitura;
            }
            set {
                if ((this._leitura != value)) {
                    this._leitura = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.Leitura);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal PercentagemDesconto {
            get {
                return this._percentagemDesconto;
            }
            set {
                if ((this._percentagemDesconto != value)) {
                    this._percentagemDesconto = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.PercentagemDesconto);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int QuantidadeDesconto {
            get {
                return this._quantidadeDesconto;
            }
            set {
                if ((this._quantidadeDesconto != value)) {
                    this._quantidadeDesconto = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.QuantidadeDesconto);
                }
            }
        }
        
        /// <summary>
        /// DbType smallint makes LINQ to SQL store this bool in a smallint column, converting the
        /// value on every read and write.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
        public bool IsDescontoFixado {
            get {
                return this._isDescontoFixado;
            }
            set {
                if ((this._isDescontoFixado != value)) {
                    this._isDescontoFixado = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.IsDescontoFixado);
                }
            }
        }

        /// <summary>
        /// Reflection looks up a public instance property on the sender's runtime type, reads it
        /// and unboxes the result to int. Because the name was checked first, the lookup is always
        /// for IdItemDeConfirmacaoDeEntrega.
        /// </summary>
        public void BOChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // e is dereferenced outside the try, so null event args throw here and reach the code
            // that raised the event.
            if (e.PropertyName != "IdItemDeConfirmacaoDeEntrega") return;

            try
            {
                // The value is assigned through the property, so this entity raises its own
                // notification only if the copied number differs. A boxed int? with a value
                // unboxes as int. If the sender lacks the property, GetProperty returns null; a
                // null or non-int value fails to unbox; and a null sender fails at GetType. Each
                // of these cases throws into the empty catch and leaves the current value
                // unchanged.
                IdItemDeConfirmacaoDeEntrega = (int)sender.GetType()
                    .GetProperty(e.PropertyName)
                    .GetValue(sender, null);
            }
            catch { }
        }
    }
}
