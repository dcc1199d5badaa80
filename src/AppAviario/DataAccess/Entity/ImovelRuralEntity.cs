/*
 * Maps rows of the ImovelRural table onto a LINQ to SQL entity holding registration numbers, a
 * nullable link to an IdInscricaoEstadual, two flags and a postal address with an IdMunicipio. Id
 * and TimeStamp come from the database: the identity on insert, and the rowversion after each
 * insert and update. Several string columns are nullable text and are left out of update checks.
 * Every setter follows one pattern: it compares the new value with the stored one, writes the
 * backing field, and calls OnPropertyChanged with the property name only on a real change. LINQ to
 * SQL bypasses the setters by filling the fields named in Storage directly.
 */
using Domain.constants;
using Domain.entity;
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;


namespace DataAccess.Entity
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "ImovelRural")]
    public class ImovelRuralEntity : BasicEntity
    {
        private int _Id;

        /// <summary>
        /// Never sent on insert. The database assigns the identity and it is read back into _Id
        /// when the insert is submitted.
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
        /// Concurrency token for updates and deletes, which match on Id and this rowversion. It is
        /// reloaded after each insert and update.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_TimeStamp", AutoSync = AutoSync.Always, DbType = "rowversion NOT NULL", CanBeNull = false, IsVersion = true, UpdateCheck = UpdateCheck.Never)]
        [DebuggerNonUserCode]
        public override byte[] TimeStamp { get { return this._TimeStamp; } set { if ((this._TimeStamp != value)) { this._TimeStamp = value; this.OnPropertyChanged("TimeStamp"); } } }

        private byte[] _TimeStamp;

        private string _Matricula;

        private string _Nirf;

        private string _Caepf;

        /// <summary>
        /// Nullable: a property need not be linked to an IdInscricaoEstadual, and the column allows
        /// NULL.
        /// </summary>
        private System.Nullable<int> _IdInscricaoEstadual;

        private bool _IsImovelPrincipalDaInscricao;

        private bool _IsHabilitadoParaLancamentos;

        private string _Nome;

        private string _Endereco;

        private string _Numero;

        private string _Complemento;

        private string _Bairro;

        private int _IdMunicipio;

        private string _Cep;

        /// <summary>
        /// char(8) is fixed width, so SQL Server pads a shorter value with spaces. "ABC" is read
        /// back as "ABC" followed by five spaces.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Matricula", DbType = "char(8)")]
        [DebuggerNonUserCode]
        public string Matricula
        {
            get
            {
                return this._Matricula;
            }
            set
            {
                if ((this._Matricula != value))
                {
                    this._Matricula = value;
                    this.OnPropertyChanged("Matricula");
                }
            }
        }

        /// <summary>
        /// Variable width, so no padding. The column holds up to 16 characters and may be NULL.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Nirf", DbType = "varchar(16)")]
        [DebuggerNonUserCode]
        public string Nirf
        {
            get
            {
                return this._Nirf;
            }
            set
            {
                if ((this._Nirf != value))
                {
                    this._Nirf = value;
                    this.OnPropertyChanged("Nirf");
                }
            }
        }

        /// <summary>
        /// Up to 9 characters, nullable.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Caepf", DbType = "varchar(9)")]
        [DebuggerNonUserCode]
        public string Caepf
        {
            get
            {
                return this._Caepf;
            }
            set
            {
                if ((this._Caepf != value))
                {
                    this._Caepf = value;
                    this.OnPropertyChanged("Caepf");
                }
            }
        }

        /// <summary>
        /// A null-to-null assignment is not a change, because nullable != treats two nulls as
        /// equal.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_IdInscricaoEstadual", DbType = "int")]
        [DebuggerNonUserCode]
        public System.Nullable<int> IdInscricaoEstadual
        {
            get
            {
                return this._IdInscricaoEstadual;
            }
            set
            {
                if ((this._IdInscricaoEstadual != value))
                {
                    this._IdInscricaoEstadual = value;
                    this.OnPropertyChanged("IdInscricaoEstadual");
                }
            }
        }

        /// <summary>
        /// The column type is smallint while the property is a bool.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_IsImovelPrincipalDaInscricao", DbType = "smallint NOT NULL")]
        [DebuggerNonUserCode]
        public bool IsImovelPrincipalDaInscricao
        {
            get
            {
                return this._IsImovelPrincipalDaInscricao;
            }
            set
            {
                if ((this._IsImovelPrincipalDaInscricao != value))
                {
                    this._IsImovelPrincipalDaInscricao = value;
                    this.OnPropertyChanged("IsImovelPrincipalDaInscricao");
                }
            }
        }

        /// <summary>
        /// Stored as smallint like IsImovelPrincipalDaInscricao and exposed as a bool.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_IsHabilitadoParaLancamentos", DbType = "smallint NOT NULL")]
        [DebuggerNonUserCode]
        public bool IsHabilitadoParaLancamentos
        {
            get
            {
                return this._IsHabilitadoParaLancamentos;
            }
            set
            {
                if ((this._IsHabilitadoParaLancamentos != value))
                {
                    this._IsHabilitadoParaLancamentos = value;
                    this.OnPropertyChanged("IsHabilitadoParaLancamentos");
                }
            }
        }

        /// <summary>
        /// UpdateCheck.Never keeps this text column out of the update's WHERE clause; SQL Server
        /// cannot compare text values with =.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Nome", DbType = "text", UpdateCheck = UpdateCheck.Never)]
        [DebuggerNonUserCode]
        public string Nome
        {
            get
            {
                return this._Nome;
            }
            set
            {
                if ((this._Nome != value))
                {
                    this._Nome = value;
                    this.OnPropertyChanged("Nome");
                }
            }
        }

        /// <summary>
        /// Same text mapping as Nome, also excluded from update checks.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Endereco", DbType = "text", UpdateCheck = UpdateCheck.Never)]
        [DebuggerNonUserCode]
        public string Endereco
        {
            get
            {
                return this._Endereco;
            }
            set
            {
                if ((this._Endereco != value))
                {
                    this._Endereco = value;
                    this.OnPropertyChanged("Endereco");
                }
            }
        }

        /// <summary>
        /// Despite its name this is a string of up to 60 characters, so non-numeric content is
        /// accepted.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Numero", DbType = "varchar(60)")]
        [DebuggerNonUserCode]
        public string Numero
        {
            get
            {
                return this._Numero;
            }
            set
            {
                if ((this._Numero != value))
                {
                    this._Numero = value;
                    this.OnPropertyChanged("Numero");
                }
            }
        }

        /// <summary>
        /// Nullable text, excluded from update checks like the other text columns.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Complemento", DbType = "text", UpdateCheck = UpdateCheck.Never)]
        [DebuggerNonUserCode]
        public string Complemento
        {
            get
            {
                return this._Complemento;
            }
            set
            {
                if ((this._Complemento != value))
                {
                    this._Complemento = value;
                    this.OnPropertyChanged("Complemento");
                }
            }
        }

        /// <summary>
        /// Nullable text, excluded from update checks like the other text columns.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Bairro", DbType = "text", UpdateCheck = UpdateCheck.Never)]
        [DebuggerNonUserCode]
        public string Bairro
        {
            get
            {
                return this._Bairro;
            }
            set
            {
                if ((this._Bairro != value))
                {
                    this._Bairro = value;
                    this.OnPropertyChanged("Bairro");
                }
            }
        }

        /// <summary>
        /// Required integer reference. An unset value stays 0 and is written as 0.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_IdMunicipio", DbType = "int NOT NULL")]
        [DebuggerNonUserCode]
        public int IdMunicipio
        {
            get
            {
                return this._IdMunicipio;
            }
            set
            {
                if ((this._IdMunicipio != value))
                {
                    this._IdMunicipio = value;
                    this.OnPropertyChanged("IdMunicipio");
                }
            }
        }

        /// <summary>
        /// Up to 8 characters and nullable. The column length means a formatted value longer than 8
        /// characters does not fit.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Cep", DbType = "varchar(8)")]
        [DebuggerNonUserCode]
        public string Cep
        {
            get
            {
                return this._Cep;
            }
            set
            {
                if ((this._Cep != value))
                {
                    this._Cep = value;
                    this.OnPropertyChanged("Cep");
                }
            }
        }
    }
}
