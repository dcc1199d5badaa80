/*
 * Maps the Budget table to objects through LINQ to SQL attributes, with each property bound to a
 * column of the same name. Id and TimeStamp only forward to the storage inherited from
 * BasicEntity. Numero, Versao, IdAnoAgricola and Titulo keep their own private fields and call
 * SendPropertyChanged only when a setter receives a value different from the stored one.
 */
using System.Diagnostics;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Domain.entity;
using Domain.interfaceSQL;
using DataAccess.dao;

namespace DataAccess.Entity
{
    /// <summary>
    /// Classe que representa a tabela: [Budget] 
    /// Armazena os orcamentos de uma empresa
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="Budget")]
    public class BudgetEntity : global::Domain.entity.BasicEntity
    {      
        /// <summary>
        /// IsDbGenerated makes the database assign the key on insert, so a value set here before
        /// inserting is not what ends up stored; this setter writes to the base property and sends
        /// no change notification.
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
        /// Marked as the version column, so LINQ to SQL compares it on update and delete to detect
        /// rows changed elsewhere since they were read.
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
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int Numero
        { 
            get
            {
                return this._numero;
            }
            set
            {
                // The equality guard means assigning the current value again, e.g. Numero 3 over
                // 3, raises no notification; the same guard repeats in each setter below.
                if ((this._numero != value))
                {
                    this._numero = value;
                    this.SendPropertyChanged(PropertyNames.Numero);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int Versao
        { 
            get
            {
                return this._versao;
            }
            set
            {
                if ((this._versao != value))
                {
                    this._versao = value;
                    this.SendPropertyChanged(PropertyNames.Versao);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdAnoAgricola
        { 
            get
            {
                return this._idAnoAgricola;
            }
            set
            {
                if ((this._idAnoAgricola != value))
                {
                    this._idAnoAgricola = value;
                    this.SendPropertyChanged(PropertyNames.IdAnoAgricola);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Titulo
        {
            get
            {
                return this._titulo;
            }
            set
            {
                // String != compares contents, so a different string instance holding the same
                // text counts as unchanged, while null replaced by "" counts as a change and
                // notifies.
                if ((this._titulo != value))
                {
                    this._titulo = value;
                    this.SendPropertyChanged(PropertyNames.Titulo);
                }
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _numero;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _versao;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _idAnoAgricola;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _titulo;
    }
}
