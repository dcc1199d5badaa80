/*
 * Maps one row of the Recibo table for LINQ to SQL, holding an issue date, an amount, free text
 * and a reference to its source given as a table name plus a key in that table. Every property
 * reads a private field, and its setter writes the field and calls OnPropertyChanged with the
 * matching PropertyNames constant only when the value differs. Id is generated by the database and
 * TimeStamp serves as the row version for concurrency checks.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;           // for INotifyPropertyChanged
using System.Runtime.CompilerServices; // for CallerMemberName 
using System.Xml;                      //for to CDataContent

using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.Common;
using Domain.entity;
using MobileDataTransfer.Login;
using Domain.Util;
using Constants;

namespace DataAccess.Entity
{
    /// <summary>
    ///  Recibo de captação/investimento
    /// </summary>
    [Table(Name="Recibo")]
    public class ReciboEntity : BasicEntity
    {
        /// <summary>
        /// Backing fields are hidden from the debugger so watch windows list only the mapped
        /// properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime dataDeEmissao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valor;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string origem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idOrigem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string texto;

        /// <summary>
        ///	Identificador único gerado pelo Banco de Dados. Chave de pesquisa para esta tabela.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
        public override int Id {
            get {
                return this.id;
            }
            set {
                 // LINQ to SQL writes the database-generated key back through this setter after
                 // insert, and since it differs from 0 the change is raised.
                 if ((this.id != value)) 
                 { 
                        this.id = value;
			            OnPropertyChanged(PropertyNames.Id);
                 }
            }
        }

        /// <summary>
        ///	Os dados desta linha foram modificados?
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
        public override byte[] TimeStamp {
            get {
                return this.timeStamp;
            }
            set {
                 // Reference comparison applies to the array, so a new array with the same bytes
                 // still raises a change.
                 if ((this.timeStamp != value)) 
                 { 
                        this.timeStamp = value;
			            OnPropertyChanged(PropertyNames.TimeStamp);
                 }
            }
        }

        /// <summary>
        ///	Data de emissão do recibo
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public DateTime DataDeEmissao {
            get {
                return this.dataDeEmissao;
            }
            set {
                 if ((this.dataDeEmissao != value)) 
                 { 
                        this.dataDeEmissao = value;
			            OnPropertyChanged(PropertyNames.DataDeEmissao);
                 }
            }
        }

        /// <summary>
        ///	Valor financiado/investido
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal Valor {
            get {
                return this.valor;
            }
            set {
                 // Decimal equality ignores trailing zeros, so changing 100.0 to 100.00 raises no
                 // notification and the stored scale stays 100.0.
                 if ((this.valor != value)) 
                 { 
                        this.valor = value;
			            OnPropertyChanged(PropertyNames.Valor);
                 }
            }
        }

        /// <summary>
        ///	Nome da tabela origem/credor.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Origem {
            get {
                return this.origem;
            }
            set {
                 // Origem names a table and IdOrigem a key inside it, and no association is
                 // mapped, so this pair is resolved by whatever code reads it; changing one
                 // without the other points the receipt at a different row.
                 if ((this.origem != value)) 
                 { 
                        this.origem = value;
			            OnPropertyChanged(PropertyNames.Origem);
                 }
            }
        }

        /// <summary>
        ///	Primary key do credor na tabela credor
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdOrigem {
            get {
                return this.idOrigem;
            }
            set {
                 if ((this.idOrigem != value)) 
                 { 
                        this.idOrigem = value;
			            OnPropertyChanged(PropertyNames.IdOrigem);
                 }
            }
        }

        /// <summary>
        ///	Texto livre para anotação de detalhes do recibo
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Texto {
            get {
                return this.texto;
            }
            set {
                 // The text is compared by value, so null and an empty string count as different
                 // values.
                 if ((this.texto != value)) 
                 { 
                        this.texto = value;
			            OnPropertyChanged(PropertyNames.Texto);
                 }
            }
        }
    }
}
