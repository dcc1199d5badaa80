/*
 * Represents one row of the ContaDaDemonstracaoDeFluxoDeCaixa table for LINQ to SQL, with a
 * generated key, a version stamp, IdGrupo and Nome. Each setter writes its backing field and calls
 * the inherited SendPropertyChanged with the property's name. It does so only when the new value
 * differs, so assigning an equal value raises nothing.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;
using Domain.repository;

namespace DataAccess.Entity
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name="ContaDaDemonstracaoDeFluxoDeCaixa")]
    public class ContaDaDemonstracaoDeFluxoDeCaixaEntity : BasicEntity
    {

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _Id;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _IdGrupo;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Nome;

        /// <summary>
        /// IsDbGenerated makes LINQ to SQL leave this column out of inserts. After the insert, it
        /// reads the database's value back into Id.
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
        /// IsVersion marks the column that LINQ to SQL compares for optimistic concurrency on
        /// update and delete. Object.Equals on two arrays compares references, so a new array
        /// holding the same bytes still counts as a change and notifies.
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
        public int IdGrupo
        {
            get
            {
                return this._IdGrupo;
            }
            set
            {
                if ((this._IdGrupo != value))
                {
                    this._IdGrupo = value;
                    this.SendPropertyChanged("IdGrupo");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Nome
        {
            get
            {
                return this._Nome;
            }
            set
            {
                // string.Equals here is ordinal and case-sensitive. Two nulls are equal, but null
                // and an empty string are not, so changing null to "" notifies.
                if ((string.Equals(this._Nome, value) == false))
                {
                    this._Nome = value;
                    this.SendPropertyChanged("Nome");
                }
            }
        }
    }
}
