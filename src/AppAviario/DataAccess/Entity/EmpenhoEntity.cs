/*
 * Maps rows of the Empenho table onto a LINQ to SQL entity. The attributes tell the DataContext
 * which column each property backs, its SQL type, and which private field to read and write
 * directly. Id and TimeStamp override BasicEntity members and are filled by the database: the
 * identity on insert, and the rowversion after every insert and update. The other properties hold
 * a company reference, two 20-character numbers, a validity date range and two amounts. Each
 * setter stores the value and calls OnPropertyChanged with the property's name only when the new
 * value differs from the stored one.
 */
using Domain.constants;
using Domain.entity;
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;


namespace DataAccess.Entity
{
    /// <summary>
    /// The Name here must match the table in the database, because LINQ to SQL builds its SQL from
    /// it rather than from the class name.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "Empenho")]
    public class EmpenhoEntity : BasicEntity
	{
        /// <summary>
        /// Backing field named by the Storage string below. LINQ to SQL writes it directly when
        /// loading a row, so materialising an entity does not go through the setter's change
        /// notification.
        /// </summary>
        private int _Id;

        /// <summary>
        /// IsDbGenerated with AutoSync.OnInsert means the value is never sent on insert. After
        /// SubmitChanges the generated identity is read back into _Id, so a new entity has Id 0
        /// until then.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Id", AutoSync = AutoSync.OnInsert, DbType = "int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        [DebuggerNonUserCode]
        public override int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                // Equal values return without notifying, so assigning 5 to an Id that is already 5
                // raises nothing.
                if ((this._Id != value))
                {
                    this._Id = value;
                    this.OnPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// IsVersion makes this rowversion the concurrency token: updates and deletes match on Id
        /// plus this value, and AutoSync.Always reloads it after each insert and update. The setter
        /// compares arrays by reference, so a new array with the same bytes still counts as a
        /// change.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_TimeStamp", AutoSync = AutoSync.Always, DbType = "rowversion NOT NULL", CanBeNull = false, IsVersion = true, UpdateCheck = UpdateCheck.Never)]
        [DebuggerNonUserCode]
        public override byte[] TimeStamp { get { return this._TimeStamp; } set { if ((this._TimeStamp != value)) { this._TimeStamp = value; this.OnPropertyChanged("TimeStamp"); } } }

        /// <summary>
        /// Declared after the property that uses it. The Storage string binds by name, so renaming
        /// this field means changing that string too.
        /// </summary>
        private byte[] _TimeStamp;

        private int _IdEmpresa;

        private string _NumeroEmpenho;

        private string _NumeroDotacao;

        private System.DateTime _DataInicioVigencia;

        private System.DateTime _DataTerminoVigencia;

        private decimal _ValorPecas;

        private decimal _ValorServicos;

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_IdEmpresa", DbType = "int NOT NULL")]
        [DebuggerNonUserCode]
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
                    this.OnPropertyChanged("IdEmpresa");
                }
            }
        }

        /// <summary>
        /// The column holds at most 20 characters and rejects null (CanBeNull = false).
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_NumeroEmpenho", DbType = "varchar(20) NOT NULL", CanBeNull = false)]
        [DebuggerNonUserCode]
        public string NumeroEmpenho
        {
            get
            {
                return this._NumeroEmpenho;
            }
            set
            {
                if ((this._NumeroEmpenho != value))
                {
                    this._NumeroEmpenho = value;
                    this.OnPropertyChanged("NumeroEmpenho");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_NumeroDotacao", DbType = "varchar(20) NOT NULL", CanBeNull = false)]
        [DebuggerNonUserCode]
        public string NumeroDotacao
        {
            get
            {
                return this._NumeroDotacao;
            }
            set
            {
                if ((this._NumeroDotacao != value))
                {
                    this._NumeroDotacao = value;
                    this.OnPropertyChanged("NumeroDotacao");
                }
            }
        }

        /// <summary>
        /// The SQL date type keeps no time of day, so 10:30 on a given day comes back as midnight
        /// of that day.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_DataInicioVigencia", DbType = "date NOT NULL")]
        [DebuggerNonUserCode]
        public System.DateTime DataInicioVigencia
        {
            get
            {
                return this._DataInicioVigencia;
            }
            set
            {
                if ((this._DataInicioVigencia != value))
                {
                    this._DataInicioVigencia = value;
                    this.OnPropertyChanged("DataInicioVigencia");
                }
            }
        }

        /// <summary>
        /// Nothing in this class checks that this date falls on or after DataInicioVigencia.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_DataTerminoVigencia", DbType = "date NOT NULL")]
        [DebuggerNonUserCode]
        public System.DateTime DataTerminoVigencia
        {
            get
            {
                return this._DataTerminoVigencia;
            }
            set
            {
                if ((this._DataTerminoVigencia != value))
                {
                    this._DataTerminoVigencia = value;
                    this.OnPropertyChanged("DataTerminoVigencia");
                }
            }
        }

        /// <summary>
        /// decimal(16,5) allows 11 digits before the point and 5 after, for example
        /// 12345678901.12345.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ValorPecas", DbType = "decimal(16,5) NOT NULL")]
        [DebuggerNonUserCode]
        public decimal ValorPecas
        {
            get
            {
                return this._ValorPecas;
            }
            set
            {
                if ((this._ValorPecas != value))
                {
                    this._ValorPecas = value;
                    this.OnPropertyChanged("ValorPecas");
                }
            }
        }

        /// <summary>
        /// Same precision and scale as ValorPecas, so both amounts carry the same limits.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ValorServicos", DbType = "decimal(16,5) NOT NULL")]
        [DebuggerNonUserCode]
        public decimal ValorServicos
        {
            get
            {
                return this._ValorServicos;
            }
            set
            {
                if ((this._ValorServicos != value))
                {
                    this._ValorServicos = value;
                    this.OnPropertyChanged("ValorServicos");
                }
            }
        }
    }
}
