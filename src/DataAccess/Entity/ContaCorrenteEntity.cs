/*
 * Maps the ContaCorrente table with LINQ to SQL, one property per column of the same name. Unlike
 * the other entities here, Id and TimeStamp do not use the storage inherited from BasicEntity:
 * they keep their own _id and _timeStamp fields and send change notifications like the other
 * columns. Each setter stores the value and calls SendPropertyChanged only when it differs from
 * the current one, so repeated assignments stay silent. Boolean flags are mapped to smallint
 * columns, and several optional ids are nullable ints.
 */
using System;
using System.Diagnostics;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using Domain.entity;
using Domain.interfaceSQL;
using DataAccess.dao;

namespace DataAccess.Entity
{
    /// <summary>
    /// Classe que representa a tabela: [ContaCorrente] 
    /// Contas correntes de uma empresa no banco
    /// 
    /// - Suportando os pagamentos a fornecedores e despesas e;
    /// - Suportando o recebimento dos clientes e receitas
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="ContaCorrente")]
    public class ContaCorrenteEntity : global::Domain.entity.BasicEntity
    {        
        /// <summary>
        /// Overrides Id with the private _id field, so base.Id is never read or written here; code
        /// holding the object as BasicEntity still reaches this field through the override. With no
        /// Storage argument, LINQ to SQL writes the database-generated key through this setter,
        /// which then notifies.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
        public override int Id
        {
            get
            {
                return this._id;
            }
            set
            {
                if ((this._id != value))
                {
                    this._id = value;
                    this.SendPropertyChanged(PropertyNames.Id);
                }
            }
        }
        
        /// <summary>
        /// Version column for optimistic concurrency: LINQ to SQL checks it when updating or
        /// deleting and refreshes it afterwards.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
        public override byte[] TimeStamp
        {
            get
            {
                return this._timeStamp;
            }
            set
            {
                // Object.Equals on arrays compares references, not bytes, so assigning a new array
                // with identical contents still counts as a change and notifies; null over null
                // does not.
                if ((global::System.Object.Equals(this._timeStamp, value) == false))
                {
                    this._timeStamp = value;
                    this.SendPropertyChanged(PropertyNames.TimeStamp);
                }
            }
        }

        /// <summary>
        /// Plain int, so 0 cannot be told apart from unset, and nothing in this class checks the
        /// value against other records.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdEmpresa
        { 
            get
            {
                return this._idEmpresa;
            }
            set
            {
                if ((this._idEmpresa != value))
                {
                    this._idEmpresa = value;
                    this.SendPropertyChanged(PropertyNames.IdEmpresa);
                }
            }
        }
        
        /// <summary>
        /// TipoDeConta is a free string; this class enforces no set of allowed values.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string TipoDeConta
        { 
            get
            {
                return this._tipoDeConta;
            }
            set
            {
                if ((this._tipoDeConta != value))
                {
                    this._tipoDeConta = value;
                    this.SendPropertyChanged(PropertyNames.TipoDeConta);
                }
            }
        }
        
        /// <summary>
        /// Nome has no uniqueness check here; as far as this class is concerned, two rows can hold
        /// the same Nome.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Nome
        { 
            get
            {
                return this._nome;
            }
            set
            {
                if ((this._nome != value))
                {
                    this._nome = value;
                    this.SendPropertyChanged(PropertyNames.Nome);
                }
            }
        }

        /// <summary>
        /// Non-nullable, unlike IdContaContabil and IdUnidadeDeNegocio, so every row carries an
        /// IdBanco value, 0 by default.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdBanco
        { 
            get
            {
                return this._idBanco;
            }
            set
            {
                if ((this._idBanco != value))
                {
                    this._idBanco = value;
                    this.SendPropertyChanged(PropertyNames.IdBanco);
                }
            }
        }

        /// <summary>
        /// Numero is a string here, unlike the int Numero of the other entities, so leading zeros
        /// survive and comparisons are textual: "007" and "7" differ.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Numero
        { 
            get
            {
                return this._numero;
            }
            set
            {
                if ((this._numero != value))
                {
                    this._numero = value;
                    this.SendPropertyChanged(PropertyNames.Numero);
                }
            }
        }
        
        /// <summary>
        /// CodigoAgencia is also a string, so text such as "0012" keeps its leading zeros and is
        /// compared character by character.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string CodigoAgencia
        { 
            get
            {
                return this._codigoAgencia;
            }
            set
            {
                if ((this._codigoAgencia != value))
                {
                    this._codigoAgencia = value;
                    this.SendPropertyChanged(PropertyNames.CodigoAgencia);
                }
            }
        }
        
        /// <summary>
        /// The comparison is exact and case sensitive, so changing only the case of Situacao still
        /// notifies.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Situacao
        { 
            get
            {
                return this._situacao;
            }
            set
            {
                if ((this._situacao != value))
                {
                    this._situacao = value;
                    this.SendPropertyChanged(PropertyNames.Situacao);
                }
            }
        }

        /// <summary>
        /// IdContaContabil and IdUnidadeDeNegocio are optional: a new object holds null for both,
        /// and the setter treats null over null as no change.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> IdContaContabil
        { 
            get
            {
                return this._idContaContabil;
            }
            set
            {
                if ((this._idContaContabil != value))
                {
                    this._idContaContabil = value;
                    this.SendPropertyChanged(PropertyNames.IdContaContabil);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> IdUnidadeDeNegocio
        { 
            get
            {
                return this._idUnidadeDeNegocio;
            }
            set
            {
                if ((this._idUnidadeDeNegocio != value))
                {
                    this._idUnidadeDeNegocio = value;
                    this.SendPropertyChanged(PropertyNames.IdUnidadeDeNegocio);
                }
            }
        }

        /// <summary>
        /// Nullable int with no range check in the setter; any int, including 0 or values above 31,
        /// is stored as given.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> DiaDeVencimento
        { 
            get
            {
                return this._diaDeVencimento;
            }
            set
            {
                if ((this._diaDeVencimento != value))
                {
                    this._diaDeVencimento = value;
                    this.SendPropertyChanged(PropertyNames.DiaDeVencimento);
                }
            }
        }
        
        /// <summary>
        /// DbType smallint makes LINQ to SQL store this bool in a smallint column, 1 for true and 0
        /// for false; the same mapping applies to each bool flag below.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
        public bool PossuiCobranca
        { 
            get
            {
                return this._possuiCobranca;
            }
            set
            {
                if ((this._possuiCobranca != value))
                {
                    this._possuiCobranca = value;
                    this.SendPropertyChanged(PropertyNames.PossuiCobranca);
                }
            }
        }
        
        /// <summary>
        /// CodigoDoCedente is stored verbatim with no trimming or padding, so " 123" and "123" are
        /// different values and a change between them notifies.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string CodigoDoCedente
        { 
            get
            {
                return this._codigoDoCedente;
            }
            set
            {
                if ((this._codigoDoCedente != value))
                {
                    this._codigoDoCedente = value;
                    this.SendPropertyChanged(PropertyNames.CodigoDoCedente);
                }
            }
        }

        /// <summary>
        /// Held as a string; this class does not advance it, it only stores what it is given and
        /// notifies.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string ProximoNossoNumero
        { 
            get
            {
                return this._proximoNossoNumero;
            }
            set
            {
                if ((this._proximoNossoNumero != value))
                {
                    this._proximoNossoNumero = value;
                    this.SendPropertyChanged(PropertyNames.ProximoNossoNumero);
                }
            }
        }
        
        /// <summary>
        /// Another smallint-mapped flag; false on a new object because bool defaults to false.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
        public bool Aceite
        { 
            get
            {
                return this._aceite;
            }
            set
            {
                if ((this._aceite != value))
                {
                    this._aceite = value;
                    this.SendPropertyChanged(PropertyNames.Aceite);
                }
            }
        }

        /// <summary>
        /// InstrucoesCaixa and NomeLogotipoBoleto accept any string, including null and empty; null
        /// replaced by "" counts as a change and notifies.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string InstrucoesCaixa
        { 
            get
            {
                return this._instrucoesCaixa;
            }
            set
            {
                if ((this._instrucoesCaixa != value))
                {
                    this._instrucoesCaixa = value;
                    this.SendPropertyChanged(PropertyNames.InstrucoesCaixa);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NomeLogotipoBoleto
        { 
            get
            {
                return this._nomeLogotipoBoleto;
            }
            set
            {
                if ((this._nomeLogotipoBoleto != value))
                {
                    this._nomeLogotipoBoleto = value;
                    this.SendPropertyChanged(PropertyNames.NomeLogotipoBoleto);
                }
            }
        }
        
        /// <summary>
        /// AceitarRepeticaoDeSequenciaDeRetorno and AceitarRepeticaoDeNomeDeRetorno are independent
        /// flags; setting one does not touch the other.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
        public bool AceitarRepeticaoDeSequenciaDeRetorno
        { 
            get
            {
                return this._aceitarRepeticaoDeSequenciaDeRetorno;
            }
            set
            {
                if ((this._aceitarRepeticaoDeSequenciaDeRetorno != value))
                {
                    this._aceitarRepeticaoDeSequenciaDeRetorno = value;
                    this.SendPropertyChanged(PropertyNames.AceitarRepeticaoDeSequenciaDeRetorno);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
        public bool AceitarRepeticaoDeNomeDeRetorno
        { 
            get
            {
                return this._aceitarRepeticaoDeNomeDeRetorno;
            }
            set
            {
                if ((this._aceitarRepeticaoDeNomeDeRetorno != value))
                {
                    this._aceitarRepeticaoDeNomeDeRetorno = value;
                    this.SendPropertyChanged(PropertyNames.AceitarRepeticaoDeNomeDeRetorno);
                }
            }
        }

        /// <summary>
        /// CobrancaRegistrada and PossuiCobranca are separate columns, and this class does not keep
        /// them consistent with each other.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
        public bool CobrancaRegistrada
        { 
            get
            {
                return this._cobrancaRegistrada;
            }
            set
            {
                if ((this._cobrancaRegistrada != value))
                {
                    this._cobrancaRegistrada = value;
                    this.SendPropertyChanged(PropertyNames.CobrancaRegistrada);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string CodigoDoConvenioDePagamentos
        { 
            get
            {
                return this._codigoDoConvenioDePagamentos;
            }
            set
            {
                if ((this._codigoDoConvenioDePagamentos != value))
                {
                    this._codigoDoConvenioDePagamentos = value;
                    this.SendPropertyChanged(PropertyNames.CodigoDoConvenioDePagamentos);
                }
            }
        }
        
        /// <summary>
        /// Non-nullable int that starts at 0 on a new object; the setter neither increments nor
        /// checks it, so its value changes only when a caller assigns one.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int NumeroDoArquivoDePagamentos
        { 
            get
            {
                return this._numeroDoArquivoDePagamentos;
            }
            set
            {
                if ((this._numeroDoArquivoDePagamentos != value))
                {
                    this._numeroDoArquivoDePagamentos = value;
                    this.SendPropertyChanged(PropertyNames.NumeroDoArquivoDePagamentos);
                }
            }
        }
        
        /// <summary>
        /// Nullable: null and a number compare unequal, so clearing a set value or setting a
        /// cleared one both notify, e.g. 5 to null.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> IdContaCorrenteVinculada
        { 
            get
            {
                return this._idContaCorrenteVinculada;
            }
            set
            {
                if ((this._idContaCorrenteVinculada != value))
                {
                    this._idContaCorrenteVinculada = value;
                    this.SendPropertyChanged(PropertyNames.IdContaCorrenteVinculada);
                }
            }
        }
        
        /// <summary>
        /// The Codigo string columns are stored exactly as given; the setter does no trimming,
        /// padding or length check.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string CodigoTransmissaoCobranca
        { 
            get
            {
                return this._codigoTransmissaoCobranca;
            }
            set
            {
                if ((this._codigoTransmissaoCobranca != value))
                {
                    this._codigoTransmissaoCobranca = value;
                    this.SendPropertyChanged(PropertyNames.CodigoTransmissaoCobranca);
                }
            }
        }

        /// <summary>
        /// CodigoDaCarteiraDeCobranca, like CodigoTransmissaoCobranca, is independent of
        /// PossuiCobranca and keeps its value even when that flag is false.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string CodigoDaCarteiraDeCobranca
        { 
            get
            {
                return this._codigoDaCarteiraDeCobranca;
            }
            set
            {
                if ((this._codigoDaCarteiraDeCobranca != value))
                {
                    this._codigoDaCarteiraDeCobranca = value;
                    this.SendPropertyChanged(PropertyNames.CodigoDaCarteiraDeCobranca);
                }
            }
        }
        
        /// <summary>
        /// IdBeneficiarioFinal, CodigoAgenciaBeneficiarioFinal and NumeroContaBeneficiarioFinal are
        /// stored independently; setting the id does not fill or clear the two strings.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> IdBeneficiarioFinal
        { 
            get
            {
                return this._idBeneficiarioFinal;
            }
            set
            {
                if ((this._idBeneficiarioFinal != value))
                {
                    this._idBeneficiarioFinal = value;
                    this.SendPropertyChanged(PropertyNames.IdBeneficiarioFinal);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string CodigoAgenciaBeneficiarioFinal
        { 
            get
            {
                return this._codigoAgenciaBeneficiarioFinal;
            }
            set
            {
                if ((this._codigoAgenciaBeneficiarioFinal != value))
                {
                    this._codigoAgenciaBeneficiarioFinal = value;
                    this.SendPropertyChanged(PropertyNames.CodigoAgenciaBeneficiarioFinal);
                }
            }
        }
        
        /// <summary>
        /// Adding a column means a property with ColumnAttribute, a private backing field and a
        /// matching PropertyNames member for SendPropertyChanged, following the pattern above.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NumeroContaBeneficiarioFinal
        {
            get
            {
                return this._numeroContaBeneficiarioFinal;
            }
            set
            {
                if ((this._numeroContaBeneficiarioFinal != value))
                {
                    this._numeroContaBeneficiarioFinal = value;
                    this.SendPropertyChanged(PropertyNames.NumeroContaBeneficiarioFinal);
                }
            }
        }

        /// <summary>
        /// Holds Id for this class in place of the base property, which this class never reads or
        /// writes.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _id;
        
        /// <summary>
        /// Holds the row version bytes as last assigned; the array reference is stored, not copied,
        /// so changes made later to the caller's array show through here.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private byte[] _timeStamp;

        /// <summary>
        /// 0 until assigned, since IdEmpresa is not nullable.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _idEmpresa;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _tipoDeConta;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _nome;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _idBanco;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _numero;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _codigoAgencia;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _situacao;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> _idContaContabil;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> _idUnidadeDeNegocio;

        /// <summary>
        /// Null on a new object, which is how an unset DiaDeVencimento is told apart from any
        /// number.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> _diaDeVencimento;
        
        /// <summary>
        /// Each bool field defaults to false, which is what an entity built in code holds until set
        /// and what the smallint columns store as 0.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _possuiCobranca;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _codigoDoCedente;

        /// <summary>
        /// Null until assigned; this class never derives a next value from the current one.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _proximoNossoNumero;
		
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _aceite;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _instrucoesCaixa;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _nomeLogotipoBoleto;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _aceitarRepeticaoDeSequenciaDeRetorno;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _aceitarRepeticaoDeNomeDeRetorno;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _cobrancaRegistrada;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _codigoDoConvenioDePagamentos;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _numeroDoArquivoDePagamentos;
        
        /// <summary>
        /// Starts as null, so the setter notifies on the first non-null assignment.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> _idContaCorrenteVinculada;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _codigoTransmissaoCobranca;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _codigoDaCarteiraDeCobranca;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> _idBeneficiarioFinal;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _codigoAgenciaBeneficiarioFinal;
        
        /// <summary>
        /// Like the other backing fields, hidden from the debugger so that the property, not the
        /// raw field, appears in variable windows.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _numeroContaBeneficiarioFinal;
    }
}
