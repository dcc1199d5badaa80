/*
 * Maps rows of the ExploracaoDeImovelRural table onto a LINQ to SQL entity that links an IdImovel
 * and an IdEmpresa over a period, with an exploration type code and a participation percentage. Id
 * and TimeStamp are database-generated and override BasicEntity members. Each setter writes its
 * backing field and calls OnPropertyChanged only when the value changes. BOChanged can be
 * subscribed to another object's property-changed event so that this entity copies that object's
 * IdImovel whenever the object reports a change to it.
 */
using Domain.constants;
using Domain.entity;
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;


namespace DataAccess.Entity
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "ExploracaoDeImovelRural")]
    public class ExploracaoDeImovelRuralEntity : BasicEntity
    {
        private int _Id;

        /// <summary>
        /// The identity is assigned by the database and copied back into _Id after the insert is
        /// submitted.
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
        /// The rowversion is the optimistic-concurrency token and is refreshed after every insert
        /// and update. Reference comparison on the array means any new array instance triggers a
        /// notification.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_TimeStamp", AutoSync = AutoSync.Always, DbType = "rowversion NOT NULL", CanBeNull = false, IsVersion = true, UpdateCheck = UpdateCheck.Never)]
        [DebuggerNonUserCode]
        public override byte[] TimeStamp { get { return this._TimeStamp; } set { if ((this._TimeStamp != value)) { this._TimeStamp = value; this.OnPropertyChanged("TimeStamp"); } } }

        private byte[] _TimeStamp;

        private int _IdImovel;

        private int _IdEmpresa;

        private System.DateTime _DataInicial;

        /// <summary>
        /// Nullable because the period may be open-ended: the column below allows NULL.
        /// </summary>
        private System.Nullable<System.DateTime> _DataFinal;

        private int _CodigoDoTipoDeExploracao;

        private decimal _PercentagemDeParticipacao;

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_IdImovel", DbType = "int NOT NULL")]
        [DebuggerNonUserCode]
        public int IdImovel
        {
            get
            {
                return this._IdImovel;
            }
            set
            {
                if ((this._IdImovel != value))
                {
                    this._IdImovel = value;
                    this.OnPropertyChanged("IdImovel");
                }
            }
        }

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
        /// datetime2 keeps the time of day, unlike a plain date column.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_DataInicial", DbType = "datetime2 NOT NULL")]
        [DebuggerNonUserCode]
        public System.DateTime DataInicial
        {
            get
            {
                return this._DataInicial;
            }
            set
            {
                if ((this._DataInicial != value))
                {
                    this._DataInicial = value;
                    this.OnPropertyChanged("DataInicial");
                }
            }
        }

        /// <summary>
        /// A null DataFinal is stored as NULL. Assigning null when the value is already null is
        /// treated as no change, because nullable != compares two nulls as equal.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_DataFinal", DbType = "datetime2")]
        [DebuggerNonUserCode]
        public System.Nullable<System.DateTime> DataFinal
        {
            get
            {
                return this._DataFinal;
            }
            set
            {
                if ((this._DataFinal != value))
                {
                    this._DataFinal = value;
                    this.OnPropertyChanged("DataFinal");
                }
            }
        }

        /// <summary>
        /// Stored as smallint, so only values from -32768 to 32767 fit even though the property is
        /// an int.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_CodigoDoTipoDeExploracao", DbType = "smallint NOT NULL")]
        [DebuggerNonUserCode]
        public int CodigoDoTipoDeExploracao
        {
            get
            {
                return this._CodigoDoTipoDeExploracao;
            }
            set
            {
                if ((this._CodigoDoTipoDeExploracao != value))
                {
                    this._CodigoDoTipoDeExploracao = value;
                    this.OnPropertyChanged("CodigoDoTipoDeExploracao");
                }
            }
        }
        
        /// <summary>
        /// decimal(16,5): up to 11 integer digits and 5 decimal places, for example 33.33333.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_PercentagemDeParticipacao", DbType = "decimal(16,5) NOT NULL")]
        [DebuggerNonUserCode]
        public decimal PercentagemDeParticipacao
        {
            get
            {
                return this._PercentagemDeParticipacao;
            }
            set
            {
                if ((this._PercentagemDeParticipacao != value))
                {
                    this._PercentagemDeParticipacao = value;
                    this.OnPropertyChanged("PercentagemDeParticipacao");
                }
            }
        }

        
        /// <summary>
        /// Has the PropertyChangedEventHandler shape. It reacts only to a change named IdImovel and
        /// ignores every other property name.
        /// </summary>
        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            // e is read outside the try block, so a null e is not swallowed.
            var pName = e.PropertyName;
            if (pName == "IdImovel")
            {
                try
                {
                    // Reads the sender's IdImovel by reflection. A null sender, a missing property
                    // or a value that is not a boxed int all throw here and are silently caught.
                    // The assignment goes through the setter, so a sender value of 7 over a stored
                    // 3 sets IdImovel to 7 and raises its own notification.
                    this.IdImovel = (int)sender.GetType().GetProperty("IdImovel").GetValue(sender, null);
                }
                catch
                {
                    // ignored
                }
            }
        }
    }
}
