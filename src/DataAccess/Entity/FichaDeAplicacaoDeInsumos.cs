/*
 * Maps one row of the FichaDeAplicacaoDeInsumos table for LINQ to SQL in the same pattern: private
 * backing fields hidden from the debugger, and column-mapped properties whose setters store the
 * value and call RaisePropertyChanged only when it differs from the stored one. Id is the
 * database-generated key and TimeStamp the row version that LINQ to SQL checks on update and
 * delete. The other six columns are three integer ids, two dates and one string.
 */
namespace DataAccess.Entity
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Diagnostics;
    using Domain.entity;

    [global::System.Data.Linq.Mapping.TableAttribute(Name="FichaDeAplicacaoDeInsumos")]
    public class FichaDeAplicacaoDeInsumosEntity : BasicEntity
    {
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdAnoAgricola;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdFazenda;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdLocalDeArmazenagem;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.DateTime _DataDaAplicacao;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _NomeDoAutor;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<System.DateTime> _DataAtualizacao;
        
        /// <summary>
        /// The database supplies this key on insert and LINQ to SQL writes it back through the
        /// setter, since no Storage field is named.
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
                    this.RaisePropertyChanged(PropertyNames.Id);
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
                // Reference comparison on byte[]: a refreshed version array counts as a change
                // even when its bytes match the old one.
                if ((this._TimeStamp != value))
                {
                    this._TimeStamp = value;
                    this.RaisePropertyChanged(PropertyNames.TimeStamp);
                }
            }
        }
        
        /// <summary>
        /// The three id columns default to 0 on a new instance, so assigning 0 before the first
        /// save raises no notification.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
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
                    this.RaisePropertyChanged(PropertyNames.IdAnoAgricola);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdFazenda
        {
            get
            {
                return this._IdFazenda;
            }
            set
            {
                if ((this._IdFazenda != value))
                {
                    this._IdFazenda = value;
                    this.RaisePropertyChanged(PropertyNames.IdFazenda);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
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
                    this.RaisePropertyChanged(PropertyNames.IdLocalDeArmazenagem);
                }
            }
        }
        
        /// <summary>
        /// Non-nullable, so an application date that is never set stays at DateTime.MinValue.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.DateTime DataDaAplicacao
        {
            get
            {
                return this._DataDaAplicacao;
            }
            set
            {
                if ((this._DataDaAplicacao != value))
                {
                    this._DataDaAplicacao = value;
                    this.RaisePropertyChanged(PropertyNames.DataDaAplicacao);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NomeDoAutor
        {
            get
            {
                return this._NomeDoAutor;
            }
            set
            {
                // Ordinal string comparison: null and empty are different values here, and
                // switching between them raises a notification.
                if ((this._NomeDoAutor != value))
                {
                    this._NomeDoAutor = value;
                    this.RaisePropertyChanged(PropertyNames.NomeDoAutor);
                }
            }
        }
        
        /// <summary>
        /// Nullable, so a row may have no update date; the lifted comparison treats null to null as
        /// no change.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<System.DateTime> DataAtualizacao
        {
            get
            {
                return this._DataAtualizacao;
            }
            set
            {
                if ((this._DataAtualizacao != value))
                {
                    this._DataAtualizacao = value;
                    this.RaisePropertyChanged(PropertyNames.DataAtualizacao);
                }
            }
        }
    }
}
