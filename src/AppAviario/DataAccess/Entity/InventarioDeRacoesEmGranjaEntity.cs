/*
 * Maps rows of the InventarioDeRacoesEmGranja table onto a LINQ to SQL entity identifying one
 * inventory by granja, storage location, agricultural year, and calendar year and month. Id and
 * TimeStamp are generated by the database and override BasicEntity members, with the rowversion
 * used as the concurrency token. The remaining five properties are required integer columns. Each
 * setter notifies through OnPropertyChanged only when the value actually changes.
 */
using Domain.constants;
using Domain.entity;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;


namespace DataAccess.Entity
{
    /// <summary>
    /// The table name drives the generated SQL and must match the database.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "InventarioDeRacoesEmGranja")]
    public class InventarioDeRacoesEmGranjaEntity : BasicEntity
	{
        private int _Id;

        /// <summary>
        /// The database-generated identity is copied back after insert, so it is 0 before
        /// SubmitChanges.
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
                if ((this._Id != value))
                {
                    this._Id = value;
                    this.OnPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// Updates and deletes match on Id plus this rowversion, and the value is refreshed after
        /// each insert and update. A different array instance with equal bytes still raises a
        /// change.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_TimeStamp", AutoSync = AutoSync.Always, DbType = "rowversion NOT NULL", CanBeNull = false, IsVersion = true, UpdateCheck = UpdateCheck.Never)]
        [DebuggerNonUserCode]
        public override byte[] TimeStamp { get { return this._TimeStamp; } set { if ((this._TimeStamp != value)) { this._TimeStamp = value; this.OnPropertyChanged("TimeStamp"); } } }

        private byte[] _TimeStamp;

        private int _IdGranja;

        private int _IdLocalDeArmazenagem;

        private int _IdAnoAgricola;

        private int _Ano;

        private int _Mes;

        /// <summary>
        /// All three reference columns are NOT NULL ints, so an unset reference is stored as 0.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_IdGranja", DbType = "int NOT NULL")]
        [DebuggerNonUserCode]
        public int IdGranja
        {
            get
            {
                return this._IdGranja;
            }
            set
            {
                // Skipping equal values keeps repeated assignments from raising notifications.
                if ((this._IdGranja != value))
                {
                    this._IdGranja = value;
                    this.OnPropertyChanged("IdGranja");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_IdLocalDeArmazenagem", DbType = "int NOT NULL")]
        [DebuggerNonUserCode]
        public int IdLocalDeArmazenagem
        {
            get
            {
                return this._IdLocalDeArmazenagem;
            }
            set
            {
                if ((this._IdLocalDeArmazenagem != value))
                {
                    this._IdLocalDeArmazenagem = value;
                    this.OnPropertyChanged("IdLocalDeArmazenagem");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_IdAnoAgricola", DbType = "int NOT NULL")]
        [DebuggerNonUserCode]
        public int IdAnoAgricola
        {
            get
            {
                return this._IdAnoAgricola;
            }
            set
            {
                if ((this._IdAnoAgricola != value))
                {
                    this._IdAnoAgricola = value;
                    this.OnPropertyChanged("IdAnoAgricola");
                }
            }
        }

        /// <summary>
        /// Plain int with no range enforced in this class; the year and month are kept separately
        /// from IdAnoAgricola.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Ano", DbType = "int NOT NULL")]
        [DebuggerNonUserCode]
        public int Ano
        {
            get
            {
                return this._Ano;
            }
            set
            {
                if ((this._Ano != value))
                {
                    this._Ano = value;
                    this.OnPropertyChanged("Ano");
                }
            }
        }

        /// <summary>
        /// Plain int: nothing here limits it to 1 through 12.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Mes", DbType = "int NOT NULL")]
        [DebuggerNonUserCode]
        public int Mes
        {
            get
            {
                return this._Mes;
            }
            set
            {
                if ((this._Mes != value))
                {
                    this._Mes = value;
                    this.OnPropertyChanged("Mes");
                }
            }
        }
    }
}
