/*
 * Maps one row of the MovimentacaoFinanceira table for LINQ to SQL: each public property is a
 * column of the same name, backed by a private field hidden from the debugger. The properties hold
 * a financial movement's account, dates, amount, text fields and several foreign-key ids, some of
 * them nullable. Every setter compares the new value with the stored one using an equality suited
 * to its type, and only on a difference stores it and calls SendPropertyChanged with the matching
 * PropertyNames entry.
 */
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;

using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>
    /// The Table name ties this class to the MovimentacaoFinanceira table; columns without an
    /// explicit Name map to a column named like the property itself.
    /// </summary>
    [Table(Name="MovimentacaoFinanceira")]
    public class MovimentacaoFinanceiraEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int __Id;
        /// <summary>
        /// IsDbGenerated with IsPrimaryKey means inserts leave Id to the database and LINQ to SQL
        /// reads the generated key back after SubmitChanges.
        /// </summary>
        [Column(IsDbGenerated = true, IsPrimaryKey = true)]
        public override int Id
        {
            get { return __Id;                                                                }
            set { if ((__Id != value)) { this.__Id = value; this.SendPropertyChanged(PropertyNames.Id); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] __TimeStamp;
        /// <summary>
        /// IsVersion marks TimeStamp as the row-version column, so updates and deletes include it
        /// in their WHERE clause and fail with a change conflict if another writer has altered the
        /// row since it was read.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get { return __TimeStamp;                                                                }
            // object.Equals on two byte arrays compares references, so assigning a fresh array
            // with identical bytes still counts as a change and raises the notification.
            set { if ((object.Equals(__TimeStamp,value) == false)) { this.__TimeStamp = value; this.SendPropertyChanged(PropertyNames.TimeStamp); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int __IdContaCorrente;
        [Column]
        public int IdContaCorrente
        {
            get { return __IdContaCorrente;                                                                }
            set { if ((__IdContaCorrente != value)) { this.__IdContaCorrente = value; this.SendPropertyChanged(PropertyNames.IdContaCorrente); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.DateTime __Data;
        [Column]
        public System.DateTime Data
        {
            get { return __Data;                                                                }
            // The static DateTime.Equals compares tick counts only, so two values with the same
            // ticks but a different Kind are treated as equal and no notification is raised.
            set { if ((DateTime.Equals(__Data,value) == false)) { this.__Data = value; this.SendPropertyChanged(PropertyNames.Data); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.DateTime __DataVencimento;
        [Column]
        public System.DateTime DataVencimento
        {
            // Data and DataVencimento are independent columns; the setter does not check that the
            // due date falls on or after Data.
            get { return __DataVencimento;                                                                }
            set { if ((DateTime.Equals(__DataVencimento,value) == false)) { this.__DataVencimento = value; this.SendPropertyChanged(PropertyNames.DataVencimento); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal __Valor;
        [Column]
        public decimal Valor
        {
            get { return __Valor;                                                                }
            // decimal.Equals compares numeric value, not scale, so changing Valor from 10.0m to
            // 10.00m stores nothing and raises nothing.
            set { if ((decimal.Equals(__Valor,value) == false)) { this.__Valor = value; this.SendPropertyChanged(PropertyNames.Valor); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string __Descricao;
        [Column]
        public string Descricao
        {
            get { return __Descricao;                                                                }
            // string.Equals is an ordinal, null-tolerant comparison: null to null is no change,
            // while null to an empty string is a change.
            set { if ((string.Equals(__Descricao,value) == false)) { this.__Descricao = value; this.SendPropertyChanged(PropertyNames.Descricao); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string __Situacao;
        [Column]
        public string Situacao
        {
            get { return __Situacao;                                                                }
            // Situacao, Origem and Natureza accept any string, including null; no list of allowed
            // values is enforced here.
            set { if ((string.Equals(__Situacao,value) == false)) { this.__Situacao = value; this.SendPropertyChanged(PropertyNames.Situacao); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? __IdConciliacaoDeSaldo;
        [Column]
        public int? IdConciliacaoDeSaldo
        {
            get { return __IdConciliacaoDeSaldo;                                                                }
            // Lifted != on int? treats null and 0 as different, so moving IdConciliacaoDeSaldo
            // from null to 0 raises a notification.
            set { if ((__IdConciliacaoDeSaldo != value)) { this.__IdConciliacaoDeSaldo = value; this.SendPropertyChanged(PropertyNames.IdConciliacaoDeSaldo); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string __Origem;
        [Column]
        public string Origem
        {
            get { return __Origem;                                                                }
            set { if ((string.Equals(__Origem,value) == false)) { this.__Origem = value; this.SendPropertyChanged(PropertyNames.Origem); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string __Natureza;
        [Column]
        public string Natureza
        {
            get { return __Natureza;                                                                }
            set { if ((string.Equals(__Natureza,value) == false)) { this.__Natureza = value; this.SendPropertyChanged(PropertyNames.Natureza); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int __IdAnoAgricola;
        [Column]
        public int IdAnoAgricola
        {
            get { return __IdAnoAgricola;                                                                }
            // Non-nullable int columns such as IdAnoAgricola hold 0 in a new instance until set.
            set { if ((__IdAnoAgricola != value)) { this.__IdAnoAgricola = value; this.SendPropertyChanged(PropertyNames.IdAnoAgricola); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string __NomeFavorecido;
        [Column]
        public string NomeFavorecido
        {
            get { return __NomeFavorecido;                                                                }
            set { if ((string.Equals(__NomeFavorecido,value) == false)) { this.__NomeFavorecido = value; this.SendPropertyChanged(PropertyNames.NomeFavorecido); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string __NumeroDoDocumento;
        [Column]
        public string NumeroDoDocumento
        {
            get { return __NumeroDoDocumento;                                                                }
            // NumeroDoDocumento and NumeroDoDocumentoBancario are separate string columns with the
            // same ordinal comparison, so a change only in case, such as "abc" to "ABC", counts as
            // a change.
            set { if ((string.Equals(__NumeroDoDocumento,value) == false)) { this.__NumeroDoDocumento = value; this.SendPropertyChanged(PropertyNames.NumeroDoDocumento); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int __IdClienteFornecedor;
        [Column]
        public int IdClienteFornecedor
        {
            get { return __IdClienteFornecedor;                                                                }
            set { if ((__IdClienteFornecedor != value)) { this.__IdClienteFornecedor = value; this.SendPropertyChanged(PropertyNames.IdClienteFornecedor); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string __NumeroDoDocumentoBancario;
        [Column]
        public string NumeroDoDocumentoBancario
        {
            get { return __NumeroDoDocumentoBancario;                                                                }
            set { if ((string.Equals(__NumeroDoDocumentoBancario,value) == false)) { this.__NumeroDoDocumentoBancario = value; this.SendPropertyChanged(PropertyNames.NumeroDoDocumentoBancario); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? __IdTransferencia;
        [Column]
        public int? IdTransferencia
        {
            get { return __IdTransferencia;                                                                }
            set { if ((__IdTransferencia != value)) { this.__IdTransferencia = value; this.SendPropertyChanged(PropertyNames.IdTransferencia); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int __IdOperacao;
        [Column]
        public int IdOperacao
        {
            get { return __IdOperacao;                                                                }
            set { if ((__IdOperacao != value)) { this.__IdOperacao = value; this.SendPropertyChanged(PropertyNames.IdOperacao); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? __IdContratoDeFinanciamento;
        [Column]
        public int? IdContratoDeFinanciamento
        {
            get { return __IdContratoDeFinanciamento;                                                                }
            set { if ((__IdContratoDeFinanciamento != value)) { this.__IdContratoDeFinanciamento = value; this.SendPropertyChanged(PropertyNames.IdContratoDeFinanciamento); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? __CodigoDoTipoDeDocumento;
        /// <summary>
        /// DbType smallint means the stored column holds only values from -32768 to 32767, although
        /// the property is an int?.
        /// </summary>
        [Column(DbType="smallint")]
        public int? CodigoDoTipoDeDocumento
        {
            get { return __CodigoDoTipoDeDocumento;                                                                }
            set { if ((__CodigoDoTipoDeDocumento != value)) { this.__CodigoDoTipoDeDocumento = value; this.SendPropertyChanged(PropertyNames.CodigoDoTipoDeDocumento); } }
        }
    }
}
