/*
 * Maps two database tables, BoletoBancario and CategoriaDeClienteFornecedor, to LINQ to SQL entity
 * classes that both derive from BasicEntity. Each mapped column is a public property over a
 * private backing field, and LINQ to SQL reads and writes rows through these properties. Every
 * setter stores the new value and calls SendPropertyChanged with the matching PropertyNames entry,
 * but only when the value differs from the current one. Id and TimeStamp override base members and
 * carry the key and row-version mappings; every other property is a column whose name defaults to
 * the property name. No property computes, validates or cross-checks anything, so keeping related
 * columns consistent is left to callers.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;
namespace DataAccess.Entity
{
    
    /// <summary>
    /// The table name is given explicitly, but no ColumnAttribute below sets Name, so each column
    /// of the BoletoBancario table must match its property name exactly. Renaming a property
    /// therefore changes the SQL that LINQ to SQL generates.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="BoletoBancario")]
    public class BoletoBancarioEntity : BasicEntity
    {

        /// <summary>
        /// Backing fields are hidden from the debugger's variable views, so inspecting an instance
        /// shows only the mapped properties. Because no ColumnAttribute names a Storage field, LINQ
        /// to SQL goes through the property setters, not these fields, when it fills an entity from
        /// a row.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private int id;

        /// <summary>
        /// Holds the row-version bytes that LINQ to SQL reads back after each submitted insert or
        /// update, so it reflects the database row as last synchronised.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private int idContaCorrente;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private int idEmpresa;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string codigoDoBanco;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string codigoDaAgencia;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string numeroDaContaCorrente;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string codigoDoCedente;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string nossoNumero;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string nossoNumeroCompleto;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private int idContaAReceber;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string demonstrativo;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string nomeDoSacado;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string cnpjDoSacado;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string cpfDoSacado;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string enderecoDoSacado;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string bairroDoSacado;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string cidadeDoSacado;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string estadoDoSacado;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string cepDoSacado;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private System.DateTime dataDoDocumento;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private System.DateTime dataDeVencimento;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private decimal valor;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private decimal valorAbatimento;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private decimal valorDesconto;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private decimal valorJuros;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private decimal valorMulta;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private decimal valorOutrosAcrescimos;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private decimal valorFinal;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string aceite;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string tipoDeDocumento;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string instrucoesCaixa;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string numeroDocumento;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private bool isProtestar;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private int diasProtesto;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string codigoDaCarteiraDeCobranca;

        /// <summary>
        /// These street, number, complement, municipality and state-abbreviation fields sit
        /// alongside enderecoDoSacado, cidadeDoSacado and estadoDoSacado. Each is its own column
        /// and nothing in this class copies one set into the other, so the two sets can disagree
        /// unless callers fill both.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string logradouroDoSacado;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string numeroDoEnderecoDoSacado;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string complementoDoEnderecoDoSacado;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string nomeDoMunicipioDoSacado;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string siglaDoEstadoDoSacado;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string emailDoSacado;

        /// <summary>
        /// The only nullable value-type field here, so IdBeneficiarioFinal can be stored as NULL
        /// while every other int, decimal, bool and DateTime column always receives a value, the
        /// type default if never assigned.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private System.Nullable<int> idBeneficiarioFinal;

        /// <summary>
        /// As a database-generated primary key, Id is left out of the INSERT, and LINQ to SQL
        /// assigns the generated value back through this setter after SubmitChanges. Code should
        /// therefore not rely on Id before the insert is submitted. The key also identifies the row
        /// for later updates and deletes.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
        public override int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                // Equal values skip the body, so re-assigning the current id raises no
                // notification; setting 42 on an entity whose id is already 42 does nothing.
                if ((this.id != value))
                {
                    this.id = value;
                    // Called only after the field is updated, so anything SendPropertyChanged
                    // triggers already sees the new value when it reads Id.
                    this.SendPropertyChanged(PropertyNames.Id);
                }
            }
        }

        /// <summary>
        /// IsVersion makes TimeStamp the optimistic-concurrency check. LINQ to SQL puts the last
        /// read value in the WHERE clause of updates and deletes and refreshes it afterwards. If
        /// the row changed in the meantime, the submit fails with a ChangeConflictException instead
        /// of overwriting the row.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
        public override byte[] TimeStamp
        {
            get
            {
                return this.timeStamp;
            }
            set
            {
                // The != on byte[] compares array references, not contents. Assigning a new array
                // holding the same bytes still stores it and raises the notification, while
                // re-assigning the same array instance does not.
                if ((this.timeStamp != value))
                {
                    this.timeStamp = value;
                    this.SendPropertyChanged(PropertyNames.TimeStamp);
                }
            }
        }

        /// <summary>
        /// A plain int column with no association mapped, so the linked account row is never loaded
        /// through this entity. A value that is never assigned is written as 0.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdContaCorrente
        {
            get
            {
                return this.idContaCorrente;
            }
            set
            {
                if ((this.idContaCorrente != value))
                {
                    this.idContaCorrente = value;
                    this.SendPropertyChanged(PropertyNames.IdContaCorrente);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdEmpresa
        {
            get
            {
                return this.idEmpresa;
            }
            set
            {
                if ((this.idEmpresa != value))
                {
                    this.idEmpresa = value;
                    this.SendPropertyChanged(PropertyNames.IdEmpresa);
                }
            }
        }

        /// <summary>
        /// Bank, agency, account and assignor codes are strings, so leading zeros survive a round
        /// trip: "0012" is stored and compared as four characters and differs from "12".
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string CodigoDoBanco
        {
            get
            {
                return this.codigoDoBanco;
            }
            set
            {
                // The static string.Equals is an ordinal, case-sensitive comparison that accepts
                // null on either side. Null to null is no change, null to empty is a change, and
                // "abc" to "ABC" is a change. Every string setter in this file uses the same test.
                if ((string.Equals(this.codigoDoBanco, value) == false))
                {
                    this.codigoDoBanco = value;
                    this.SendPropertyChanged(PropertyNames.CodigoDoBanco);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string CodigoDaAgencia
        {
            get
            {
                return this.codigoDaAgencia;
            }
            set
            {
                if ((string.Equals(this.codigoDaAgencia, value) == false))
                {
                    this.codigoDaAgencia = value;
                    this.SendPropertyChanged(PropertyNames.CodigoDaAgencia);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NumeroDaContaCorrente
        {
            get
            {
                return this.numeroDaContaCorrente;
            }
            set
            {
                if ((string.Equals(this.numeroDaContaCorrente, value) == false))
                {
                    this.numeroDaContaCorrente = value;
                    this.SendPropertyChanged(PropertyNames.NumeroDaContaCorrente);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string CodigoDoCedente
        {
            get
            {
                return this.codigoDoCedente;
            }
            set
            {
                if ((string.Equals(this.codigoDoCedente, value) == false))
                {
                    this.codigoDoCedente = value;
                    this.SendPropertyChanged(PropertyNames.CodigoDoCedente);
                }
            }
        }

        /// <summary>
        /// NossoNumero and NossoNumeroCompleto are separate columns. Neither setter updates the
        /// other, so the complete value is whatever the caller last assigned, not something built
        /// from NossoNumero.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NossoNumero
        {
            get
            {
                return this.nossoNumero;
            }
            set
            {
                if ((string.Equals(this.nossoNumero, value) == false))
                {
                    this.nossoNumero = value;
                    this.SendPropertyChanged(PropertyNames.NossoNumero);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NossoNumeroCompleto
        {
            get
            {
                return this.nossoNumeroCompleto;
            }
            set
            {
                if ((string.Equals(this.nossoNumeroCompleto, value) == false))
                {
                    this.nossoNumeroCompleto = value;
                    this.SendPropertyChanged(PropertyNames.NossoNumeroCompleto);
                }
            }
        }

        /// <summary>
        /// Not nullable, unlike IdBeneficiarioFinal, so every boleto row carries a value here; an
        /// entity never assigned one is saved with 0.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdContaAReceber
        {
            get
            {
                return this.idContaAReceber;
            }
            set
            {
                if ((this.idContaAReceber != value))
                {
                    this.idContaAReceber = value;
                    this.SendPropertyChanged(PropertyNames.IdContaAReceber);
                }
            }
        }

        /// <summary>
        /// Free text stored exactly as given; no trimming, splitting into lines or length limit is
        /// applied here.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Demonstrativo
        {
            get
            {
                return this.demonstrativo;
            }
            set
            {
                if ((string.Equals(this.demonstrativo, value) == false))
                {
                    this.demonstrativo = value;
                    this.SendPropertyChanged(PropertyNames.Demonstrativo);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NomeDoSacado
        {
            get
            {
                return this.nomeDoSacado;
            }
            set
            {
                if ((string.Equals(this.nomeDoSacado, value) == false))
                {
                    this.nomeDoSacado = value;
                    this.SendPropertyChanged(PropertyNames.NomeDoSacado);
                }
            }
        }

        /// <summary>
        /// CNPJDoSacado and CPFDoSacado are independent columns with no check here that only one is
        /// filled, so both, either or neither may be set.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string CNPJDoSacado
        {
            get
            {
                return this.cnpjDoSacado;
            }
            set
            {
                if ((string.Equals(this.cnpjDoSacado, value) == false))
                {
                    this.cnpjDoSacado = value;
                    this.SendPropertyChanged(PropertyNames.CNPJDoSacado);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string CPFDoSacado
        {
            get
            {
                return this.cpfDoSacado;
            }
            set
            {
                if ((string.Equals(this.cpfDoSacado, value) == false))
                {
                    this.cpfDoSacado = value;
                    this.SendPropertyChanged(PropertyNames.CPFDoSacado);
                }
            }
        }

        /// <summary>
        /// EnderecoDoSacado is a single free-text column, while LogradouroDoSacado,
        /// NumeroDoEnderecoDoSacado and ComplementoDoEnderecoDoSacado hold the same kind of data
        /// split into parts.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string EnderecoDoSacado
        {
            get
            {
                return this.enderecoDoSacado;
            }
            set
            {
                if ((string.Equals(this.enderecoDoSacado, value) == false))
                {
                    this.enderecoDoSacado = value;
                    this.SendPropertyChanged(PropertyNames.EnderecoDoSacado);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string BairroDoSacado
        {
            get
            {
                return this.bairroDoSacado;
            }
            set
            {
                if ((string.Equals(this.bairroDoSacado, value) == false))
                {
                    this.bairroDoSacado = value;
                    this.SendPropertyChanged(PropertyNames.BairroDoSacado);
                }
            }
        }

        /// <summary>
        /// CidadeDoSacado and EstadoDoSacado overlap with NomeDoMunicipioDoSacado and
        /// SiglaDoEstadoDoSacado; setting one does not touch its counterpart.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string CidadeDoSacado
        {
            get
            {
                return this.cidadeDoSacado;
            }
            set
            {
                if ((string.Equals(this.cidadeDoSacado, value) == false))
                {
                    this.cidadeDoSacado = value;
                    this.SendPropertyChanged(PropertyNames.CidadeDoSacado);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string EstadoDoSacado
        {
            get
            {
                return this.estadoDoSacado;
            }
            set
            {
                if ((string.Equals(this.estadoDoSacado, value) == false))
                {
                    this.estadoDoSacado = value;
                    this.SendPropertyChanged(PropertyNames.EstadoDoSacado);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string CepDoSacado
        {
            get
            {
                return this.cepDoSacado;
            }
            set
            {
                if ((string.Equals(this.cepDoSacado, value) == false))
                {
                    this.cepDoSacado = value;
                    this.SendPropertyChanged(PropertyNames.CepDoSacado);
                }
            }
        }

        /// <summary>
        /// DateTime inequality compares only ticks and ignores Kind. Changing a value from Local to
        /// Utc with the same clock reading is not seen as a change, so the old Kind is kept.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.DateTime DataDoDocumento
        {
            get
            {
                return this.dataDoDocumento;
            }
            set
            {
                if ((this.dataDoDocumento != value))
                {
                    this.dataDoDocumento = value;
                    this.SendPropertyChanged(PropertyNames.DataDoDocumento);
                }
            }
        }

        /// <summary>
        /// No rule here keeps DataDeVencimento on or after DataDoDocumento. Both fields are
        /// DateTime.MinValue until assigned.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.DateTime DataDeVencimento
        {
            get
            {
                return this.dataDeVencimento;
            }
            set
            {
                if ((this.dataDeVencimento != value))
                {
                    this.dataDeVencimento = value;
                    this.SendPropertyChanged(PropertyNames.DataDeVencimento);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal Valor
        {
            get
            {
                return this.valor;
            }
            set
            {
                // Decimal inequality ignores scale, so 10.5m and 10.50m compare equal. Assigning
                // 10.50m over 10.5m raises nothing and keeps the stored 10.5m, which can matter if
                // the value is later formatted.
                if ((this.valor != value))
                {
                    this.valor = value;
                    this.SendPropertyChanged(PropertyNames.Valor);
                }
            }
        }

        /// <summary>
        /// The abatimento, desconto, juros, multa and outros acrescimos amounts are stored as
        /// assigned, with no sign or range check, so a negative amount passes through to its
        /// column.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal ValorAbatimento
        {
            get
            {
                return this.valorAbatimento;
            }
            set
            {
                if ((this.valorAbatimento != value))
                {
                    this.valorAbatimento = value;
                    this.SendPropertyChanged(PropertyNames.ValorAbatimento);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal ValorDesconto
        {
            get
            {
                return this.valorDesconto;
            }
            set
            {
                if ((this.valorDesconto != value))
                {
                    this.valorDesconto = value;
                    this.SendPropertyChanged(PropertyNames.ValorDesconto);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal ValorJuros
        {
            get
            {
                return this.valorJuros;
            }
            set
            {
                if ((this.valorJuros != value))
                {
                    this.valorJuros = value;
                    this.SendPropertyChanged(PropertyNames.ValorJuros);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal ValorMulta
        {
            get
            {
                return this.valorMulta;
            }
            set
            {
                if ((this.valorMulta != value))
                {
                    this.valorMulta = value;
                    this.SendPropertyChanged(PropertyNames.ValorMulta);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal ValorOutrosAcrescimos
        {
            get
            {
                return this.valorOutrosAcrescimos;
            }
            set
            {
                if ((this.valorOutrosAcrescimos != value))
                {
                    this.valorOutrosAcrescimos = value;
                    this.SendPropertyChanged(PropertyNames.ValorOutrosAcrescimos);
                }
            }
        }

        /// <summary>
        /// ValorFinal is read from and written to its own column and is not derived from the other
        /// amounts. With Valor 100, ValorDesconto 10 and ValorJuros 2, it still holds whatever was
        /// last assigned, not 92, unless the caller computes and sets it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal ValorFinal
        {
            get
            {
                return this.valorFinal;
            }
            set
            {
                if ((this.valorFinal != value))
                {
                    this.valorFinal = value;
                    this.SendPropertyChanged(PropertyNames.ValorFinal);
                }
            }
        }

        /// <summary>
        /// Aceite, TipoDeDocumento, InstrucoesCaixa and NumeroDocumento are opaque strings to this
        /// class; their allowed values are not checked here.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Aceite
        {
            get
            {
                return this.aceite;
            }
            set
            {
                if ((string.Equals(this.aceite, value) == false))
                {
                    this.aceite = value;
                    this.SendPropertyChanged(PropertyNames.Aceite);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string TipoDeDocumento
        {
            get
            {
                return this.tipoDeDocumento;
            }
            set
            {
                if ((string.Equals(this.tipoDeDocumento, value) == false))
                {
                    this.tipoDeDocumento = value;
                    this.SendPropertyChanged(PropertyNames.TipoDeDocumento);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string InstrucoesCaixa
        {
            get
            {
                return this.instrucoesCaixa;
            }
            set
            {
                if ((string.Equals(this.instrucoesCaixa, value) == false))
                {
                    this.instrucoesCaixa = value;
                    this.SendPropertyChanged(PropertyNames.InstrucoesCaixa);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NumeroDocumento
        {
            get
            {
                return this.numeroDocumento;
            }
            set
            {
                if ((string.Equals(this.numeroDocumento, value) == false))
                {
                    this.numeroDocumento = value;
                    this.SendPropertyChanged(PropertyNames.NumeroDocumento);
                }
            }
        }

        /// <summary>
        /// DbType smallint tells LINQ to SQL the underlying column is a smallint rather than a bit.
        /// The CLR bool still holds only true or false, and an unset flag is false.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
        public bool IsProtestar
        {
            get
            {
                return this.isProtestar;
            }
            set
            {
                if ((this.isProtestar != value))
                {
                    this.isProtestar = value;
                    this.SendPropertyChanged(PropertyNames.IsProtestar);
                }
            }
        }

        /// <summary>
        /// The CLR int is wider than smallint, so only values from -32768 to 32767 fit the column,
        /// and the setter does not limit it. Nothing here ties DiasProtesto to IsProtestar, so a
        /// day count can stay set while IsProtestar is false.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
        public int DiasProtesto
        {
            get
            {
                return this.diasProtesto;
            }
            set
            {
                if ((this.diasProtesto != value))
                {
                    this.diasProtesto = value;
                    this.SendPropertyChanged(PropertyNames.DiasProtesto);
                }
            }
        }

        /// <summary>
        /// Stored as a string code like the other bank identifiers, so leading zeros and exact
        /// characters are kept.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string CodigoDaCarteiraDeCobranca
        {
            get
            {
                return this.codigoDaCarteiraDeCobranca;
            }
            set
            {
                if ((string.Equals(this.codigoDaCarteiraDeCobranca, value) == false))
                {
                    this.codigoDaCarteiraDeCobranca = value;
                    this.SendPropertyChanged(PropertyNames.CodigoDaCarteiraDeCobranca);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string LogradouroDoSacado
        {
            get
            {
                return this.logradouroDoSacado;
            }
            set
            {
                if ((string.Equals(this.logradouroDoSacado, value) == false))
                {
                    this.logradouroDoSacado = value;
                    this.SendPropertyChanged(PropertyNames.LogradouroDoSacado);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NumeroDoEnderecoDoSacado
        {
            get
            {
                return this.numeroDoEnderecoDoSacado;
            }
            set
            {
                if ((string.Equals(this.numeroDoEnderecoDoSacado, value) == false))
                {
                    this.numeroDoEnderecoDoSacado = value;
                    this.SendPropertyChanged(PropertyNames.NumeroDoEnderecoDoSacado);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string ComplementoDoEnderecoDoSacado
        {
            get
            {
                return this.complementoDoEnderecoDoSacado;
            }
            set
            {
                if ((string.Equals(this.complementoDoEnderecoDoSacado, value) == false))
                {
                    this.complementoDoEnderecoDoSacado = value;
                    this.SendPropertyChanged(PropertyNames.ComplementoDoEnderecoDoSacado);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NomeDoMunicipioDoSacado
        {
            get
            {
                return this.nomeDoMunicipioDoSacado;
            }
            set
            {
                if ((string.Equals(this.nomeDoMunicipioDoSacado, value) == false))
                {
                    this.nomeDoMunicipioDoSacado = value;
                    this.SendPropertyChanged(PropertyNames.NomeDoMunicipioDoSacado);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string SiglaDoEstadoDoSacado
        {
            get
            {
                return this.siglaDoEstadoDoSacado;
            }
            set
            {
                if ((string.Equals(this.siglaDoEstadoDoSacado, value) == false))
                {
                    this.siglaDoEstadoDoSacado = value;
                    this.SendPropertyChanged(PropertyNames.SiglaDoEstadoDoSacado);
                }
            }
        }

        /// <summary>
        /// Stored as given; no format check is made, and an empty string and null are different
        /// values to the setter.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string EmailDoSacado
        {
            get
            {
                return this.emailDoSacado;
            }
            set
            {
                if ((string.Equals(this.emailDoSacado, value) == false))
                {
                    this.emailDoSacado = value;
                    this.SendPropertyChanged(PropertyNames.EmailDoSacado);
                }
            }
        }

        /// <summary>
        /// Nullable&lt;int&gt; inequality is lifted: null to null is no change, null to 0 is a
        /// change, and 5 to 5 is none. Clearing a set value back to null therefore raises the
        /// notification.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> IdBeneficiarioFinal
        {
            get
            {
                return this.idBeneficiarioFinal;
            }
            set
            {
                if ((this.idBeneficiarioFinal != value))
                {
                    this.idBeneficiarioFinal = value;
                    this.SendPropertyChanged(PropertyNames.IdBeneficiarioFinal);
                }
            }
        }
    }

    /// <summary>
    /// Maps the CategoriaDeClienteFornecedor table with the same pattern as the boleto entity: a
    /// generated Id, a TimeStamp row version, a name and an active flag. Each property raises
    /// SendPropertyChanged only on a real change.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="CategoriaDeClienteFornecedor")]
    public class CategoriaDeClienteFornecedorEntity : BasicEntity
    {

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private int id;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string nome;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private bool ativa;

        /// <summary>
        /// Both classes pass the same PropertyNames.Id entry, so one set of property-name constants
        /// serves every entity rather than one set per type. Key generation and read-back work as
        /// for the boleto entity.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
        public override int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                if ((this.id != value))
                {
                    this.id = value;
                    this.SendPropertyChanged(PropertyNames.Id);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
        public override byte[] TimeStamp
        {
            get
            {
                return this.timeStamp;
            }
            set
            {
                // Same reference comparison as the boleto TimeStamp, so the array LINQ to SQL
                // assigns after each insert or update is always treated as a change.
                if ((this.timeStamp != value))
                {
                    this.timeStamp = value;
                    this.SendPropertyChanged(PropertyNames.TimeStamp);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Nome
        {
            get
            {
                return this.nome;
            }
            set
            {
                // Case-sensitive ordinal comparison: changing "Varejo" to "varejo" counts as a
                // change, raises the notification and is saved.
                if ((string.Equals(this.nome, value) == false))
                {
                    this.nome = value;
                    this.SendPropertyChanged(PropertyNames.Nome);
                }
            }
        }

        /// <summary>
        /// Like IsProtestar, a bool over a smallint column. A new category is false, meaning
        /// inactive, until Ativa is set.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
        public bool Ativa
        {
            get
            {
                return this.ativa;
            }
            set
            {
                if ((this.ativa != value))
                {
                    this.ativa = value;
                    this.SendPropertyChanged(PropertyNames.Ativa);
                }
            }
        }
    }
}
