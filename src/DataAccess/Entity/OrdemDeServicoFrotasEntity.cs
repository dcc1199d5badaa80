/*
 * Maps one row of the table named in the Table attribute to an object that LINQ to SQL can load,
 * track and save. Each column is kept in a private field and exposed through a property. Each
 * setter writes the field and calls NotifyPropertyChanged only when the new value differs from the
 * stored one, so assigning a value that is already there raises no notification. Id and TimeStamp
 * override members of BasicEntity and carry the key and row-version roles. The other properties
 * are plain columns whose column names are taken from the property names.
 */
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>
    /// The Table attribute sets the database table this class maps to; the class name is not used
    /// for that, so renaming the class does not change the table it reads and writes.
    /// </summary>
    [Table(Name="OrdemDeServicoDORNEVO")]
    public class OrdemDeServicoFrotasEntity : BasicEntity
    {

        /// <summary>
        /// The backing fields are hidden from the debugger's variable windows, so only the
        /// properties show there. Since no ColumnAttribute gives a Storage field, LINQ to SQL reads
        /// and writes columns through the properties, which means rows loaded from the database
        /// also pass through the setters.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private int _Id;
        
        /// <summary>
        /// Holds the row-version bytes. As a reference type it starts as null on a new entity until
        /// the database supplies a value.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;
        
        /// <summary>
        /// Uid starts as Guid.Empty on a new entity, because nothing in this class assigns it.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private System.Guid _Uid;
        
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string _CnpjDoCliente;
        
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private int _IdCliente;
        
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private int _NumeroDaOS;
        
        /// <summary>
        /// Medicao and NumeroDoOrcamento are the only nullable integer columns here, so they alone
        /// can hold "no value". IdCliente, NumeroDaOS and Sequencia default to 0 when not set.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private System.Nullable<int> _Medicao;
        
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private System.Nullable<int> _NumeroDoOrcamento;
        
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string _CnpjDoOrgaoDoEmpenho;
        
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string _NumeroDaNotaDeEmpenho;
        
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string _NumeroDaDotacao;
        
        /// <summary>
        /// A new entity starts with DateTime.MinValue here unless a value is assigned before
        /// saving.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private System.DateTime _DataDeFaturamento;
        
        /// <summary>
        /// The monetary and percentage columns are decimal, so arithmetic on them avoids binary
        /// floating-point rounding.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private decimal _ValorTotal;
        
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private decimal _ValorDasPecas;
        
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private decimal _ValorDosServicos;
        
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string _SituacaoOS;
        
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string _NomeOrgao;
        
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string _NomeDepartamento;
        
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string _NomeUnidade;
        
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string _NomeCentroDeCusto;
        
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string _PlacaOuIdentificacao;
        
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private int _Sequencia;
        
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private decimal _ValorDescontoContratualPecas;
        
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private decimal _ValorDescontoContratualServicos;
        
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private decimal _PercentagemDeRebatePecas;
        
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private decimal _PercentagemDeRebateServicos;
        
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string _FormaDePagamento;

        /// <summary>
        /// Primary key generated by the database. After an insert, LINQ to SQL reads the generated
        /// value back and assigns it through this setter, which raises the Id notification. Before
        /// the insert the value is 0.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
        public override int Id { 
            get {
                return this._Id;
            }
            set {
                // The guard makes repeated assignment of the same value a no-op. For example,
                // setting Id to 7 twice stores and notifies once. The same pattern repeats in
                // every setter below, with an equality test that fits each type.
                if ((this._Id != value))
                {
                    this._Id = value;
                    this.NotifyPropertyChanged(PropertyName.Id);
                }
            }
        }
        
        /// <summary>
        /// Marked as the version column. LINQ to SQL includes it in the WHERE clause of updates and
        /// deletes to detect rows changed by someone else. It reads the new value back after each
        /// insert or update.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
        public override byte[] TimeStamp {
            get {
                return this._TimeStamp;
            }
            set {
                // object.Equals on two byte arrays compares references, not contents. Assigning a
                // different array with identical bytes therefore still counts as a change and
                // raises the notification. Assigning the same array instance does not.
                if ((object.Equals(this._TimeStamp, value) == false))
                {
                    this._TimeStamp = value;
                    this.NotifyPropertyChanged(PropertyName.TimeStamp);
                }
            }
        }
        
        /// <summary>
        /// Stored as an ordinary column. Nothing here generates it, so callers must set it if a
        /// unique value is needed.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute]
        public System.Guid Uid {
            get {
                return this._Uid;
            }
            set {
                if ((this._Uid != value))
                {
                    this._Uid = value;
                    this.NotifyPropertyChanged(PropertyName.Uid);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute]
        public string CnpjDoCliente {
            get {
                return this._CnpjDoCliente;
            }
            set {
                // string.Equals with two arguments compares ordinally and handles null. So null
                // and null count as equal, null and "" differ, and "abc" and "ABC" differ, which
                // means a change of letter case alone does raise the notification.
                if ((string.Equals(this._CnpjDoCliente, value) == false))
                {
                    this._CnpjDoCliente = value;
                    this.NotifyPropertyChanged(PropertyName.CnpjDoCliente);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute]
        public int IdCliente {
            get {
                return this._IdCliente;
            }
            set {
                // Plain integer comparison. A row loaded with IdCliente 0 raises no notification,
                // because 0 is already the field's default.
                if ((this._IdCliente != value))
                {
                    this._IdCliente = value;
                    this.NotifyPropertyChanged(PropertyName.IdCliente);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute]
        public int NumeroDaOS {
            get {
                return this._NumeroDaOS;
            }
            set {
                if ((this._NumeroDaOS != value))
                {
                    this._NumeroDaOS = value;
                    this.NotifyPropertyChanged(PropertyName.NumeroDaOS);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute]
        public System.Nullable<int> Medicao {
            get {
                return this._Medicao;
            }
            set {
                // The lifted != on Nullable<int> treats two nulls as equal and null versus any
                // number as different. Going from 5 to null notifies, and going from null to null
                // does not.
                if ((this._Medicao != value))
                {
                    this._Medicao = value;
                    this.NotifyPropertyChanged(PropertyName.Medicao);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute]
        public System.Nullable<int> NumeroDoOrcamento {
            get {
                return this._NumeroDoOrcamento;
            }
            set {
                // Same nullable comparison as Medicao. Clearing NumeroDoOrcamento back to null is
                // detected as a change.
                if ((this._NumeroDoOrcamento != value))
                {
                    this._NumeroDoOrcamento = value;
                    this.NotifyPropertyChanged(PropertyName.NumeroDoOrcamento);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute]
        public string CnpjDoOrgaoDoEmpenho {
            get {
                return this._CnpjDoOrgaoDoEmpenho;
            }
            set {
                // Ordinal, null-aware comparison as in CnpjDoCliente. Leading or trailing spaces
                // make values differ, so no trimming or normalization happens here.
                if ((string.Equals(this._CnpjDoOrgaoDoEmpenho, value) == false))
                {
                    this._CnpjDoOrgaoDoEmpenho = value;
                    this.NotifyPropertyChanged(PropertyName.CnpjDoOrgaoDoEmpenho);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute]
        public string NumeroDaNotaDeEmpenho {
            get {
                return this._NumeroDaNotaDeEmpenho;
            }
            set {
                if ((string.Equals(this._NumeroDaNotaDeEmpenho, value) == false))
                {
                    this._NumeroDaNotaDeEmpenho = value;
                    this.NotifyPropertyChanged(PropertyName.NumeroDaNotaDeEmpenho);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute]
        public string NumeroDaDotacao {
            get {
                return this._NumeroDaDotacao;
            }
            set {
                if ((string.Equals(this._NumeroDaDotacao, value) == false))
                {
                    this._NumeroDaDotacao = value;
                    this.NotifyPropertyChanged(PropertyName.NumeroDaDotacao);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute]
        public System.DateTime DataDeFaturamento {
            get {
                return this._DataDeFaturamento;
            }
            set {
                // DateTime equality compares ticks only and ignores Kind. Replacing a Local value
                // with a Utc value that has the same ticks is not seen as a change and raises no
                // notification.
                if ((this._DataDeFaturamento != value))
                {
                    this._DataDeFaturamento = value;
                    this.NotifyPropertyChanged(PropertyName.DataDeFaturamento);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute]
        public decimal ValorTotal {
            get {
                return this._ValorTotal;
            }
            set {
                // decimal != compares numeric value and ignores scale. Setting 10.00m over a
                // stored 10.0m is treated as no change, so the field keeps 10.0m and nothing is
                // notified.
                if ((this._ValorTotal != value))
                {
                    this._ValorTotal = value;
                    this.NotifyPropertyChanged(PropertyName.ValorTotal);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute]
        public decimal ValorDasPecas {
            get {
                return this._ValorDasPecas;
            }
            set {
                // ValorDasPecas is set independently of ValorTotal. Nothing here keeps ValorTotal
                // in step with the parts and services amounts.
                if ((this._ValorDasPecas != value))
                {
                    this._ValorDasPecas = value;
                    this.NotifyPropertyChanged(PropertyName.ValorDasPecas);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute]
        public decimal ValorDosServicos {
            get {
                return this._ValorDosServicos;
            }
            set {
                // Like ValorDasPecas, this value is stored as given and never recalculated from
                // other columns in this class.
                if ((this._ValorDosServicos != value))
                {
                    this._ValorDosServicos = value;
                    this.NotifyPropertyChanged(PropertyName.ValorDosServicos);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute]
        public string SituacaoOS {
            get {
                return this._SituacaoOS;
            }
            set {
                // SituacaoOS is free text at this level. Any string, including null, is accepted
                // and only compared ordinally.
                if ((string.Equals(this._SituacaoOS, value) == false))
                {
                    this._SituacaoOS = value;
                    this.NotifyPropertyChanged(PropertyName.SituacaoOS);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute]
        public string NomeOrgao {
            get {
                return this._NomeOrgao;
            }
            set {
                if ((string.Equals(this._NomeOrgao, value) == false))
                {
                    // The names of the organization units that follow are stored as separate text
                    // columns. They are not resolved from keys in this class, so the values are
                    // taken exactly as supplied.
                    this._NomeOrgao = value;
                    this.NotifyPropertyChanged(PropertyName.NomeOrgao);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute]
        public string NomeDepartamento {
            get {
                return this._NomeDepartamento;
            }
            set {
                if ((string.Equals(this._NomeDepartamento, value) == false))
                {
                    this._NomeDepartamento = value;
                    this.NotifyPropertyChanged(PropertyName.NomeDepartamento);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute]
        public string NomeUnidade {
            get {
                return this._NomeUnidade;
            }
            set {
                if ((string.Equals(this._NomeUnidade, value) == false))
                {
                    this._NomeUnidade = value;
                    this.NotifyPropertyChanged(PropertyName.NomeUnidade);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute]
        public string NomeCentroDeCusto {
            get {
                return this._NomeCentroDeCusto;
            }
            set {
                if ((string.Equals(this._NomeCentroDeCusto, value) == false))
                {
                    this._NomeCentroDeCusto = value;
                    this.NotifyPropertyChanged(PropertyName.NomeCentroDeCusto);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute]
        public string PlacaOuIdentificacao {
            get {
                return this._PlacaOuIdentificacao;
            }
            set {
                // Ordinal comparison as in the other string setters, so "abc1234" and "ABC1234"
                // are different values here.
                if ((string.Equals(this._PlacaOuIdentificacao, value) == false))
                {
                    this._PlacaOuIdentificacao = value;
                    this.NotifyPropertyChanged(PropertyName.PlacaOuIdentificacao);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute]
        public int Sequencia {
            get {
                return this._Sequencia;
            }
            set {
                // Sequencia is an ordinary mapped column. Nothing here increments or checks it
                // against other rows; callers supply its value.
                if ((this._Sequencia != value))
                {
                    this._Sequencia = value;
                    this.NotifyPropertyChanged(PropertyName.Sequencia);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute]
        public decimal ValorDescontoContratualPecas {
            get {
                return this._ValorDescontoContratualPecas;
            }
            set {
                // Value comparison that ignores scale, as in ValorTotal. The contractual discount
                // amounts are stored as given, and no range or sign check happens here.
                if ((this._ValorDescontoContratualPecas != value))
                {
                    this._ValorDescontoContratualPecas = value;
                    this.NotifyPropertyChanged(PropertyName.ValorDescontoContratualPecas);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute]
        public decimal ValorDescontoContratualServicos {
            get {
                return this._ValorDescontoContratualServicos;
            }
            set {
                if ((this._ValorDescontoContratualServicos != value))
                {
                    this._ValorDescontoContratualServicos = value;
                    this.NotifyPropertyChanged(PropertyName.ValorDescontoContratualServicos);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute]
        public decimal PercentagemDeRebatePecas {
            get {
                return this._PercentagemDeRebatePecas;
            }
            set {
                if ((this._PercentagemDeRebatePecas != value))
                {
                    // Stored exactly as assigned. This class applies no range check and no
                    // conversion between fraction and percent.
                    this._PercentagemDeRebatePecas = value;
                    this.NotifyPropertyChanged(PropertyName.PercentagemDeRebatePecas);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute]
        public decimal PercentagemDeRebateServicos {
            get {
                return this._PercentagemDeRebateServicos;
            }
            set {
                if ((this._PercentagemDeRebateServicos != value))
                {
                    // Same handling as PercentagemDeRebatePecas: no validation, and a change is
                    // recognized only when the numeric value differs.
                    this._PercentagemDeRebateServicos = value;
                    this.NotifyPropertyChanged(PropertyName.PercentagemDeRebateServicos);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute]
        public string FormaDePagamento {
            get {
                return this._FormaDePagamento;
            }
            set {
                // Last mapped column. Like the other text setters, it notifies on any ordinal
                // difference, including a change from null to an empty string.
                if ((string.Equals(this._FormaDePagamento, value) == false))
                {
                    this._FormaDePagamento = value;
                    this.NotifyPropertyChanged(PropertyName.FormaDePagamento);
                }
            }
        }
    }
}
