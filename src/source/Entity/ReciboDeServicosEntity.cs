/*
 * Maps one row of the ReciboDeServicos table for LINQ to SQL: a generated Id key, a TimeStamp row
 * version, issue and due dates, company and client keys, a discount value and free text. Each
 * property reads a private field, and its setter writes the field and calls OnPropertyChanged with
 * the matching PropertyNames constant only when the value actually differs. The equality used
 * depends on the type: value equality for int, decimal, DateTime and string, reference equality
 * for the byte array. The mapping declares plain columns only, with no associations, so related
 * company and client rows are loaded elsewhere by key.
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
    ///  Recibo emitido
    /// </summary>
    [Table(Name="ReciboDeServicos")]
    public class ReciboDeServicosEntity : BasicEntity
    {
        /// <summary>
        /// Backing fields are hidden from the debugger so only the mapped properties appear in
        /// watch windows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime dataDeEmissao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime dataDeVencimento;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idEmpresa;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idCliente;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorDoDesconto;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string observacoes;

        /// <summary>
        ///	Identificador único gerado pelo Banco de Dados. Chave de pesquisa para esta tabela.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
        public override int Id {
            get {
                return this.id;
            }
            set {
                 // After an insert LINQ to SQL assigns the database-generated key through this
                 // setter, so the change from 0 to the new key raises a notification.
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
                 // The byte array is compared by reference, so assigning a fresh array with
                 // identical bytes still raises a change; LINQ to SQL uses this version column to
                 // detect concurrent updates.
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
                 // DateTime equality compares ticks only and ignores Kind, so replacing a local
                 // time with a UTC value of the same ticks raises no change.
                 if ((this.dataDeEmissao != value)) 
                 { 
                        this.dataDeEmissao = value;
			            OnPropertyChanged(PropertyNames.DataDeEmissao);
                 }
            }
        }

        /// <summary>
        ///	Data de vencimento
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public DateTime DataDeVencimento {
            get {
                return this.dataDeVencimento;
            }
            set {
                 // No ordering against DataDeEmissao is enforced here; any date is stored as
                 // given.
                 if ((this.dataDeVencimento != value)) 
                 { 
                        this.dataDeVencimento = value;
			            OnPropertyChanged(PropertyNames.DataDeVencimento);
                 }
            }
        }

        /// <summary>
        ///	Empresa dona do imóvel que recebeu o serviço
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdEmpresa {
            get {
                return this.idEmpresa;
            }
            set {
                 if ((this.idEmpresa != value)) 
                 { 
                        this.idEmpresa = value;
			            OnPropertyChanged(PropertyNames.IdEmpresa);
                 }
            }
        }

        /// <summary>
        ///	Cliente que está pagando pelos serviços com este recibo
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdCliente {
            get {
                return this.idCliente;
            }
            set {
                 // The key is a non-nullable int, so a receipt that never had a client assigned
                 // holds 0.
                 if ((this.idCliente != value)) 
                 { 
                        this.idCliente = value;
			            OnPropertyChanged(PropertyNames.IdCliente);
                 }
            }
        }

        /// <summary>
        ///	Desconto na receita caso o cliente pague antes do vencimento
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal ValorDoDesconto {
            get {
                return this.valorDoDesconto;
            }
            set {
                 // Decimal equality ignores scale, so after storing 5.0 assigning 5.00 raises
                 // nothing and the field keeps 5.0; a move from 5.0 to 5.01 is a change.
                 if ((this.valorDoDesconto != value)) 
                 { 
                        this.valorDoDesconto = value;
			            OnPropertyChanged(PropertyNames.ValorDoDesconto);
                 }
            }
        }

        /// <summary>
        ///	Observações adicionais sobre os serviços cobrados no recibo
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Observacoes {
            get {
                return this.observacoes;
            }
            set {
                 // String comparison is by value, so replacing null with an empty string is a
                 // change that raises a notification.
                 if ((this.observacoes != value)) 
                 { 
                        this.observacoes = value;
			            OnPropertyChanged(PropertyNames.Observacoes);
                 }
            }
        }
    }
}
