/*
 * Represents one row of the ContaDeEmail table for LINQ to SQL: SMTP account settings plus a
 * generated key and a version stamp. Each setter stores the value and calls the inherited
 * SendPropertyChanged with the property's name, but only when the value differs from the current
 * one. Values are kept exactly as assigned, and nothing here validates, trims or encodes them.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;
using Domain.repository;

namespace DataAccess.Entity
{
    /// <summary>
    /// The table name is given explicitly. Every ColumnAttribute below omits Name, so each column
    /// is expected to carry its property's name.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="ContaDeEmail")]
    public class ContaDeEmailEntity : BasicEntity
    {

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _Id;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Descricao;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _ServidorSMTP;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _Porta;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Dominio;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Usuario;

        /// <summary>
        /// DebuggerBrowsable(Never) hides only this backing field from debugger windows. The Senha
        /// property still shows the value, which is held as assigned, without any encoding.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Senha;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _IsSslHabilitado;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Token;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _EmailParaResposta;

        /// <summary>
        /// The database supplies this key on insert (IsDbGenerated), so a value assigned before the
        /// first submit is not what gets stored.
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
        /// This is the version column LINQ to SQL uses for optimistic concurrency. Object.Equals
        /// compares references here, so any new array instance notifies, even with identical
        /// contents.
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
        public string Descricao
        {
            get
            {
                return this._Descricao;
            }
            set
            {
                // The comparison is ordinal and case-sensitive. Changing only letter case, e.g.
                // "Caixa" to "caixa", is a change and notifies, and so does null to "".
                if ((string.Equals(this._Descricao, value) == false))
                {
                    this._Descricao = value;
                    this.SendPropertyChanged("Descricao");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string ServidorSMTP
        {
            get
            {
                return this._ServidorSMTP;
            }
            set
            {
                if ((string.Equals(this._ServidorSMTP, value) == false))
                {
                    this._ServidorSMTP = value;
                    this.SendPropertyChanged("ServidorSMTP");
                }
            }
        }

        /// <summary>
        /// Any int is accepted, including zero and negatives; no port range is enforced here.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int Porta
        {
            get
            {
                return this._Porta;
            }
            set
            {
                // Because the comparison is on int values, reassigning the same port, say 587
                // again, sends no notification.
                if ((this._Porta != value))
                {
                    this._Porta = value;
                    this.SendPropertyChanged("Porta");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Dominio
        {
            get
            {
                return this._Dominio;
            }
            set
            {
                if ((string.Equals(this._Dominio, value) == false))
                {
                    this._Dominio = value;
                    this.SendPropertyChanged("Dominio");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Usuario
        {
            get
            {
                return this._Usuario;
            }
            set
            {
                if ((string.Equals(this._Usuario, value) == false))
                {
                    this._Usuario = value;
                    this.SendPropertyChanged("Usuario");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Senha
        {
            get
            {
                return this._Senha;
            }
            set
            {
                if ((string.Equals(this._Senha, value) == false))
                {
                    this._Senha = value;
                    this.SendPropertyChanged("Senha");
                }
            }
        }

        /// <summary>
        /// DbType="smallint" tells LINQ to SQL the column is a smallint, so the bool is converted
        /// to and from a number when reading and writing.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
        public bool IsSslHabilitado
        {
            get
            {
                return this._IsSslHabilitado;
            }
            set
            {
                // A bool has only two values, so any assignment that passes this test is a real
                // toggle and always notifies.
                if ((this._IsSslHabilitado != value))
                {
                    this._IsSslHabilitado = value;
                    this.SendPropertyChanged("IsSslHabilitado");
                }
            }
        }

        /// <summary>
        /// Token is stored and compared like the other strings; no expiry or format is tracked
        /// alongside it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Token
        {
            get
            {
                return this._Token;
            }
            set
            {
                if ((string.Equals(this._Token, value) == false))
                {
                    this._Token = value;
                    this.SendPropertyChanged("Token");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string EmailParaResposta
        {
            get
            {
                return this._EmailParaResposta;
            }
            set
            {
                // Nothing checks that this is a well-formed address; any string, null or empty
                // included, is stored.
                if ((string.Equals(this._EmailParaResposta, value) == false))
                {
                    this._EmailParaResposta = value;
                    this.SendPropertyChanged("EmailParaResposta");
                }
            }
        }
    }
}
