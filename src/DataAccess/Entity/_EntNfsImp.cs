/*
 * Maps five database tables to LINQ to SQL entity classes, each deriving from BasicEntity and
 * exposing one mapped property per column over a private backing field or the base. Each setter
 * compares the incoming value with the stored one and raises the inherited change notifications
 * only when they differ, so assigning an equal value is silent. Four of the classes also offer a
 * handler with the (sender, PropertyChangedEventArgs) shape. When the sender reports a change of
 * one named key property, the handler reads that property by reflection and copies it into the
 * item's own foreign key. LINQ to SQL fills the fields named in Storage directly when loading
 * rows, assigns generated keys on insert, and checks version columns on update.
 */
using Domain.entity;
using System;
using System.Diagnostics;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using Infra.constants;

namespace DataAccess.Entity
{
    /// <summary>
    /// Row of table ItemDeConfirmacaoDeEntrega. IdConfirmacao is the column that BOChanged keeps in
    /// step with another object; every other column is a plain value that is stored as assigned.
    /// </summary>
    [Table(Name = "ItemDeConfirmacaoDeEntrega")]
    public class ItemDeConfirmacaoDeEntregaEntity : Domain.entity.BasicEntity
    {
        /// <summary>
        /// Backing field for Id. Id's Column attribute names no Storage, so LINQ to SQL reads and
        /// writes the key through the property setter rather than this field.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;
        
        /// <summary>
        /// Backing field for the version column; it is also reached through the property, since no
        /// Storage is named for it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdConfirmacao;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdItemDeNota;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<decimal> _Quantidade;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<decimal> _ValorUnitario;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<decimal> _ValorTotal;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<int> _IdTabelaDeClassificacao;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<int> _QuantidadeBaseClassificacao;
        
        /// <summary>
        /// PesoBruto, Tara and PesoLiquido are three independent columns. Nothing in this class
        /// computes PesoLiquido from the other two, so whoever sets them must keep them consistent.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _PesoBruto;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _Tara;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _PesoLiquido;
                
        /// <summary>
        /// IsDbGenerated means the database assigns the key on insert. LINQ to SQL then writes it
        /// back through this setter, which raises the Id changed notification when the value moves
        /// from its default.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey = true, IsDbGenerated = true)]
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
                    this.OnPropertyChanged("Id");
                }
            }
        }
        
        /// <summary>
        /// Version column. LINQ to SQL adds it to the WHERE clause of updates and deletes to detect
        /// a concurrent edit, and reloads it after each write through this setter.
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
                // object.Equals on two arrays compares references. Assigning a fresh array with
                // the same bytes therefore still counts as a change and raises both notifications.
                if ((object.Equals(this._TimeStamp, value) == false))
                {
                    this.OnPropertyChanging("TimeStamp");
                    this._TimeStamp = value;
                    this.OnPropertyChanged("TimeStamp");
                }
            }
        }
        
        /// <summary>
        /// Storage points LINQ to SQL at the field, so rows loaded from the database set
        /// _IdConfirmacao directly and raise no notifications. Only code that assigns the property
        /// triggers them.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdConfirmacao")]
        public int IdConfirmacao
        {
            get
            {
                return this._IdConfirmacao;
            }
            set
            {
                if ((this._IdConfirmacao != value))
                {
                    // Changing is raised while the field still holds the old value, then the field
                    // is replaced and Changed follows. Listeners to Changing can therefore still
                    // read the previous value.
                    this.OnPropertyChanging("IdConfirmacao");
                    this._IdConfirmacao = value;
                    this.OnPropertyChanged("IdConfirmacao");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdItemDeNota")]
        public int IdItemDeNota
        {
            get
            {
                return this._IdItemDeNota;
            }
            set
            {
                if ((this._IdItemDeNota != value))
                {
                    this.OnPropertyChanging("IdItemDeNota");
                    this._IdItemDeNota = value;
                    this.OnPropertyChanged("IdItemDeNota");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Quantidade")]
        public System.Nullable<decimal> Quantidade
        {
            get
            {
                return this._Quantidade;
            }
            set
            {
                // The lifted != on nullable decimals treats null as distinct from every number.
                // Going from null to 0 raises notifications, while assigning null over null does
                // not.
                if ((this._Quantidade != value))
                {
                    this.OnPropertyChanging("Quantidade");
                    this._Quantidade = value;
                    this.OnPropertyChanged("Quantidade");
                }
            }
        }
        
        /// <summary>
        /// decimal(17,10) allows 17 digits with 10 after the point, leaving 7 before it. For
        /// example, 1234567.1234567890 fits, but 12345678.5 does not fit the column.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ValorUnitario", DbType="decimal(17,10)")]
        public System.Nullable<decimal> ValorUnitario
        {
            get
            {
                return this._ValorUnitario;
            }
            set
            {
                // Decimal comparison is by numeric value, so replacing 2.5 with 2.50 counts as no
                // change. The stored scale stays as it was and no notification is raised.
                if ((this._ValorUnitario != value))
                {
                    this.OnPropertyChanging("ValorUnitario");
                    this._ValorUnitario = value;
                    this.OnPropertyChanged("ValorUnitario");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ValorTotal")]
        public System.Nullable<decimal> ValorTotal
        {
            get
            {
                return this._ValorTotal;
            }
            set
            {
                if ((this._ValorTotal != value))
                {
                    this.OnPropertyChanging("ValorTotal");
                    this._ValorTotal = value;
                    this.OnPropertyChanged("ValorTotal");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdTabelaDeClassificacao")]
        public System.Nullable<int> IdTabelaDeClassificacao
        {
            get
            {
                return this._IdTabelaDeClassificacao;
            }
            set
            {
                // Nullable int compare: null to 5 is a change, 5 to 5 is not, and null to null is
                // not.
                if ((this._IdTabelaDeClassificacao != value))
                {
                    this.OnPropertyChanging("IdTabelaDeClassificacao");
                    this._IdTabelaDeClassificacao = value;
                    this.OnPropertyChanged("IdTabelaDeClassificacao");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_QuantidadeBaseClassificacao")]
        public System.Nullable<int> QuantidadeBaseClassificacao
        {
            get
            {
                return this._QuantidadeBaseClassificacao;
            }
            set
            {
                if ((this._QuantidadeBaseClassificacao != value))
                {
                    this.OnPropertyChanging("QuantidadeBaseClassificacao");
                    this._QuantidadeBaseClassificacao = value;
                    this.OnPropertyChanged("QuantidadeBaseClassificacao");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PesoBruto")]
        public decimal PesoBruto
        {
            get
            {
                return this._PesoBruto;
            }
            set
            {
                // A non-nullable decimal defaults to 0, so the first assignment of 0 on a new
                // instance raises nothing.
                if ((this._PesoBruto != value))
                {
                    this.OnPropertyChanging("PesoBruto");
                    this._PesoBruto = value;
                    this.OnPropertyChanged("PesoBruto");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tara")]
        public decimal Tara
        {
            get
            {
                return this._Tara;
            }
            set
            {
                if ((this._Tara != value))
                {
                    this.OnPropertyChanging("Tara");
                    this._Tara = value;
                    this.OnPropertyChanged("Tara");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PesoLiquido")]
        public decimal PesoLiquido
        {
            get
            {
                return this._PesoLiquido;
            }
            set
            {
                if ((this._PesoLiquido != value))
                {
                    this.OnPropertyChanging("PesoLiquido");
                    this._PesoLiquido = value;
                    this.OnPropertyChanged("PesoLiquido");
                }
            }
        }

        /// <summary>
        /// When attached as a PropertyChanged handler of another object, this returns at once for
        /// any property name except IdConfirmacao. For that one it reads the same-named property
        /// from sender by reflection and assigns it through this class's setter, so the item raises
        /// its own notifications.
        /// </summary>
        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IdConfirmacao")
                return;

            // Any failure is swallowed and leaves IdConfirmacao unchanged. A sender without the
            // property makes GetProperty return null, so GetValue throws. A value that is not a
            // boxed int fails the cast, and a null value fails the unboxing.
            try
            {
                // Example: a sender whose IdConfirmacao becomes 42 raises the event, GetValue
                // returns a boxed 42, and the cast yields 42. The setter here then raises Changing
                // and Changed, unless this item already held 42.
                this.IdConfirmacao = (int)sender.GetType().GetProperty("IdConfirmacao").GetValue(sender, null);
            }
            catch { }
        }
    }

    /// <summary>
    /// Row of table ItemDeNotaDeDebito. Unlike the other classes here, Id and TimeStamp keep no
    /// local fields and pass straight through to the base implementation. Their attributes only
    /// mark them as the generated key and the version column.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="ItemDeNotaDeDebito")]
    public class ItemDeNotaDeDebitoEntity : Domain.entity.BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdNota;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.DateTime _DataDoDocumento;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _NumeroDoDocumento;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<int> _IdFornecedor;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _NomeDoFornecedor;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Descricao;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _Valor;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Origem;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdOrigem;

        /// <summary>
        /// No Storage is named, so LINQ to SQL reads and writes the key through this property. The
        /// value ends up wherever the base Id keeps it, with whatever notification the base raises.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
        public override int Id
        {
            get
            {
                return base.Id;
            }
            set { base.Id = value; }
        }

        /// <summary>
        /// Version column passed through to the base. LINQ to SQL compares it on update and delete
        /// and refreshes it after each write, again through this property.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
        public override byte[] TimeStamp
        {
            get
            {
                return base.TimeStamp;
            }
            set { base.TimeStamp = value; }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdNota")]
        public int IdNota
        {
            get
            {
                return this._IdNota;
            }
            set
            {
                if ((this._IdNota != value))
                {
                    this.OnPropertyChanging("IdNota");
                    this._IdNota = value;
                    this.OnPropertyChanged("IdNota");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DataDoDocumento")]
        public System.DateTime DataDoDocumento
        {
            get
            {
                return this._DataDoDocumento;
            }
            set
            {
                // DateTime != compares ticks only. Two values that differ only in Kind count as
                // equal, so no notification is raised.
                if ((this._DataDoDocumento != value))
                {
                    this.OnPropertyChanging("DataDoDocumento");
                    this._DataDoDocumento = value;
                    this.OnPropertyChanged("DataDoDocumento");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NumeroDoDocumento")]
        public string NumeroDoDocumento
        {
            get
            {
                return this._NumeroDoDocumento;
            }
            set
            {
                // String != compares content ordinally. null and the empty string count as
                // different values, so switching between them raises notifications.
                if ((this._NumeroDoDocumento != value))
                {
                    this.OnPropertyChanging("NumeroDoDocumento");
                    this._NumeroDoDocumento = value;
                    this.OnPropertyChanged("NumeroDoDocumento");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdFornecedor")]
        public System.Nullable<int> IdFornecedor
        {
            get
            {
                return this._IdFornecedor;
            }
            set
            {
                // IdFornecedor may be null while NomeDoFornecedor holds text. The class sets each
                // column independently and never derives one from the other.
                if ((this._IdFornecedor != value))
                {
                    this.OnPropertyChanging("IdFornecedor");
                    this._IdFornecedor = value;
                    this.OnPropertyChanged("IdFornecedor");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NomeDoFornecedor")]
        public string NomeDoFornecedor
        {
            get
            {
                return this._NomeDoFornecedor;
            }
            set
            {
                if ((this._NomeDoFornecedor != value))
                {
                    this.OnPropertyChanging("NomeDoFornecedor");
                    this._NomeDoFornecedor = value;
                    this.OnPropertyChanged("NomeDoFornecedor");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Descricao")]
        public string Descricao
        {
            get
            {
                return this._Descricao;
            }
            set
            {
                if ((this._Descricao != value))
                {
                    this.OnPropertyChanging("Descricao");
                    this._Descricao = value;
                    this.OnPropertyChanged("Descricao");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Valor")]
        public decimal Valor
        {
            get
            {
                return this._Valor;
            }
            set
            {
                // Decimal value compared numerically; 10 and 10.00 are the same, so the setter
                // stays silent.
                if ((this._Valor != value))
                {
                    this.OnPropertyChanging("Valor");
                    this._Valor = value;
                    this.OnPropertyChanged("Valor");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Origem")]
        public string Origem
        {
            get
            {
                return this._Origem;
            }
            set
            {
                // Origem and IdOrigem are separate columns set independently. Nothing here checks
                // that they agree or that they refer to an existing row.
                if ((this._Origem != value))
                {
                    this.OnPropertyChanging("Origem");
                    this._Origem = value;
                    this.OnPropertyChanged("Origem");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdOrigem")]
        public int IdOrigem
        {
            get
            {
                return this._IdOrigem;
            }
            set
            {
                if ((this._IdOrigem != value))
                {
                    this.OnPropertyChanging("IdOrigem");
                    this._IdOrigem = value;
                    this.OnPropertyChanged("IdOrigem");
                }
            }
        }

        /// <summary>
        /// This handler works the same way as the BOChanged handlers of the other classes, keyed on
        /// IdNota. Other property names return at once, and the copied value goes through the
        /// IdNota setter so this item raises its own notifications.
        /// </summary>
        public void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IdNota")
                return;
            // Failures are swallowed: a missing property, a non-int value or a null value leave
            // IdNota as it was, and nothing tells the caller.
            try
            {
                // Example: a sender raising IdNota with value 7 makes this item's IdNota 7. If it
                // already was 7, the setter raises nothing.
                IdNota = (int)sender.GetType().GetProperty("IdNota").GetValue(sender, null);
            }
            catch { }
        }
    }

    /// <summary>
    /// Row of table ItemDeReciboDeServicos, with its own _Id and _TimeStamp fields. IdRecibo is the
    /// column its handler keeps in step with another object.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="ItemDeReciboDeServicos")]
    public class ItemDeReciboDeServicosEntity : Domain.entity.BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdRecibo;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdContaCredito;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdUnidadeDeNegocio;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Descricao;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _Valor;

        /// <summary>
        /// Generated key written back through this setter after insert. Here the setter raises both
        /// Changing and Changed.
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
                    this.OnPropertyChanging("Id");
                    this._Id = value;
                    this.OnPropertyChanged("Id");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
        public override byte[] TimeStamp
        {
            get
            {
                return this._TimeStamp;
            }
            set
            {
                // Reference comparison again: a new array with identical bytes still raises both
                // notifications.
                if ((object.Equals(this._TimeStamp, value) == false))
                {
                    this.OnPropertyChanging("TimeStamp");
                    this._TimeStamp = value;
                    this.OnPropertyChanged("TimeStamp");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdRecibo")]
        public int IdRecibo
        {
            get
            {
                return this._IdRecibo;
            }
            set
            {
                if ((this._IdRecibo != value))
                {
                    this.OnPropertyChanging("IdRecibo");
                    this._IdRecibo = value;
                    this.OnPropertyChanged("IdRecibo");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdContaCredito")]
        public int IdContaCredito
        {
            get
            {
                return this._IdContaCredito;
            }
            set
            {
                if ((this._IdContaCredito != value))
                {
                    this.OnPropertyChanging("IdContaCredito");
                    this._IdContaCredito = value;
                    this.OnPropertyChanged("IdContaCredito");
                }
            }
        }
        
        /// <summary>
        /// IdContaCredito and IdUnidadeDeNegocio are plain ints whose default is 0. A new item that
        /// never has them assigned is saved with 0 in both columns.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdUnidadeDeNegocio")]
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
                    this.OnPropertyChanging("IdUnidadeDeNegocio");
                    this._IdUnidadeDeNegocio = value;
                    this.OnPropertyChanged("IdUnidadeDeNegocio");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Descricao")]
        public string Descricao
        {
            get
            {
                return this._Descricao;
            }
            set
            {
                if ((this._Descricao != value))
                {
                    this.OnPropertyChanging("Descricao");
                    this._Descricao = value;
                    this.OnPropertyChanged("Descricao");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Valor")]
        public decimal Valor
        {
            get
            {
                return this._Valor;
            }
            set
            {
                if ((this._Valor != value))
                {
                    this.OnPropertyChanging("Valor");
                    this._Valor = value;
                    this.OnPropertyChanged("Valor");
                }
            }
        }

        /// <summary>
        /// Handler keyed on IdRecibo; other names return immediately. Past the guard,
        /// e.PropertyName is always "IdRecibo", so reflecting on it reads the same property that
        /// the other handlers name literally.
        /// </summary>
        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IdRecibo")
                return;

            // Same silent failure as the other handlers: a sender lacking IdRecibo, a non-int
            // value, or a null value leave the item unchanged.
            try
            {
                IdRecibo = (int)sender.GetType().GetProperty(e.PropertyName).GetValue(sender, null);
            }
            catch { }
        }
    }

    /// <summary>
    /// Row of table LavouraDeOrdemDeServico. Every Column attribute here names no Storage, so LINQ
    /// to SQL loads and saves through the properties themselves. Loading a row therefore runs each
    /// setter, raising Changed for each value that differs from the field's current one.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="LavouraDeOrdemDeServico")]
    public class LavouraDeOrdemDeServicoEntity : Domain.entity.BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdOrdemDeServico;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Sequencia;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdLavoura;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _Area;

        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey = true, IsDbGenerated = true)]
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
                    // On insert the generated key arrives through this setter. Moving from 0 to
                    // the new key raises Changed for Id.
                    this._Id = value;
                    this.OnPropertyChanged("Id");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get
            {
                return this._TimeStamp;
            }
            set
            {
                if (object.Equals(this._TimeStamp, value) == false)
                {
                    this._TimeStamp = value;
                    this.OnPropertyChanged("TimeStamp");
                }
            }
        }

        /// <summary>
        /// With a default Column attribute the column name is taken from the property name,
        /// IdOrdemDeServico.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdOrdemDeServico
        {
            get
            {
                return this._IdOrdemDeServico;
            }
            set
            {
                if ((this._IdOrdemDeServico != value))
                {
                    this._IdOrdemDeServico = value;
                    this.OnPropertyChanged("IdOrdemDeServico");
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
                // Example: materializing a row with Sequencia 3 into a fresh instance changes 0 to
                // 3 and raises Changed. A row with Sequencia 0 leaves it silent.
                if ((this._Sequencia != value))
                {
                    this._Sequencia = value;
                    this.OnPropertyChanged("Sequencia");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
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
                    this.OnPropertyChanged("IdLavoura");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal Area
        {
            get
            {
                return this._Area;
            }
            set
            {
                // Area is compared numerically, so loading 12.50 over an existing 12.5 raises
                // nothing and keeps the old scale.
                if ((this._Area != value))
                {
                    this._Area = value;
                    this.OnPropertyChanged("Area");
                }
            }
        }

        /// <summary>
        /// Copies IdOrdemDeServico from the sender when that property is reported. Here the name
        /// check sits inside the try, which behaves the same because the early return cannot throw.
        /// </summary>
        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName != "IdOrdemDeServico")
                    return;

                // A sender without IdOrdemDeServico, or with a value that does not unbox to int,
                // ends in the empty catch and the item keeps its previous value.
                this.IdOrdemDeServico = (int)sender.GetType().GetProperty("IdOrdemDeServico").GetValue(sender, null);
            }
            catch { }
        }
    }

    /// <summary>
    /// The table name given here differs from the class name, and queries and inserts use the table
    /// name. This class has no handler for copying a key from another object, so every column is
    /// set only by direct assignment or loading.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="LeituraDORNEVO")]
    public class LeituraFrotasEntity : Domain.entity.BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;
        
        /// <summary>
        /// DataEHora is compared by ticks only. Reassigning the same instant with a different Kind
        /// is treated as no change.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.DateTime _DataEHora;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdCliente;
        
        /// <summary>
        /// NumeroDeOrdensDeServico, NumeroDeOrcamentos and NumeroDeTaxasDeManutencao are stored as
        /// assigned. Nothing in the class recomputes them or limits their range, so negatives are
        /// kept as given.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _NumeroDeOrdensDeServico;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _NumeroDeOrcamentos;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _NumeroDeTaxasDeManutencao;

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
                    this.OnPropertyChanging("Id");
                    this._Id = value;
                    this.OnPropertyChanged("Id");
                }
            }
        }
        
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
                    this.OnPropertyChanging("TimeStamp");
                    this._TimeStamp = value;
                    this.OnPropertyChanged("TimeStamp");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DataEHora")]
        public System.DateTime DataEHora
        {
            get
            {
                return this._DataEHora;
            }
            set
            {
                if ((this._DataEHora != value))
                {
                    this.OnPropertyChanging("DataEHora");
                    this._DataEHora = value;
                    this.OnPropertyChanged("DataEHora");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdCliente")]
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
                    this.OnPropertyChanging("IdCliente");
                    this._IdCliente = value;
                    this.OnPropertyChanged("IdCliente");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NumeroDeOrdensDeServico")]
        public int NumeroDeOrdensDeServico
        {
            get
            {
                return this._NumeroDeOrdensDeServico;
            }
            set
            {
                // Assigning the current count again is silent; only a different number raises
                // Changing and then Changed.
                if ((this._NumeroDeOrdensDeServico != value))
                {
                    this.OnPropertyChanging("NumeroDeOrdensDeServico");
                    this._NumeroDeOrdensDeServico = value;
                    this.OnPropertyChanged("NumeroDeOrdensDeServico");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NumeroDeOrcamentos")]
        public int NumeroDeOrcamentos
        {
            get
            {
                return this._NumeroDeOrcamentos;
            }
            set
            {
                if ((this._NumeroDeOrcamentos != value))
                {
                    this.OnPropertyChanging("NumeroDeOrcamentos");
                    this._NumeroDeOrcamentos = value;
                    this.OnPropertyChanged("NumeroDeOrcamentos");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NumeroDeTaxasDeManutencao")]
        public int NumeroDeTaxasDeManutencao
        {
            get
            {
                return this._NumeroDeTaxasDeManutencao;
            }
            set
            {
                // Same pattern for the last counter: Changing fires before the field is replaced
                // and Changed after, so listeners see old then new.
                if ((this._NumeroDeTaxasDeManutencao != value))
                {
                    this.OnPropertyChanging("NumeroDeTaxasDeManutencao");
                    this._NumeroDeTaxasDeManutencao = value;
                    this.OnPropertyChanged("NumeroDeTaxasDeManutencao");
                }
            }
        }
    }
}
