/*
 * Maps one row of the "MDFe" table to an object through LINQ to SQL attributes, with each column
 * exposed as a property backed by a private field. Each setter first compares the incoming value
 * with the stored one. Only when they differ does it write the field and call OnPropertyChanged
 * with the matching entry from PropertyNames, both inherited from BasicEntity. The column
 * attributes name no Storage field, so LINQ to SQL reads and writes rows through these same
 * property accessors, and loading a row runs the setters too. Id and TimeStamp override base
 * members and carry the key and row-version roles the data context relies on for inserts and
 * concurrency checks.
 */
using Domain;
using Domain.entity;

using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity
{
    /// <summary>
    /// The table name is fixed here, while each column takes its property's name because no
    /// ColumnAttribute sets Name. Renaming a property therefore renames the column LINQ to SQL
    /// expects, unless a Name is added to its attribute.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "MDFe")]
    public class MDFeEntity : BasicEntity
    {
        /// <summary>
        /// Backing fields are hidden from debugger views, so inspecting an instance shows the
        /// properties instead. Each field starts at its CLR default (0, null, false or
        /// DateTime.MinValue) until a setter or row materialization assigns it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;

        /// <summary>
        /// Holds the row-version bytes that come back from the database. The setter stores the
        /// array reference it is given and does not copy it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idEmpresa;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idInscricaoEstadual;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string ambiente;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string situacaoMDFe;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string numeroReciboSefaz;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string chaveDeAcesso;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string numeroProtocoloAutorizacao;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string codigoDaUFDoEmitente;

        /// <summary>
        /// The int fields from here down to tipoDeEmissao and processoDeEmissao hold codes whose
        /// columns are mostly declared smallint. The wider int type in memory does not widen the
        /// column.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int tipoDoEmitente;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int tipoDoTransportador;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int modeloDoManifesto;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string serieDoManifesto;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string numeroDoManifesto;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string codigoDoManifesto;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string digitoVerificadorDoManifesto;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int modal;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime dataDeEmissao;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int tipoDeEmissao;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int processoDeEmissao;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string versaoDoProcessoDeEmissao;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string siglaDaUFInicio;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string siglaDaUFFim;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string codigoDoMunicipioInicio;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string nomeDoMunicipioInicio;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string versaoModal;

        /// <summary>
        /// This flag and isPossuiSeguro are bool in memory but mapped to smallint columns by their
        /// properties' attributes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isTransportadorTerceirizado;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string ciot;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string cpfResponsavelCiot;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string cnpjResponsavelCiot;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string cpfContratante;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string cnpjContratante;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string siglasDasUFsDoPercurso;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string codigoAgendamentoPorto;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isPossuiSeguro;

        /// <summary>
        /// This field and idSeguradora are the only nullable value fields. Null here stands for a
        /// NULL column, while 0 is an ordinary stored value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? tipoDeResponsavelSeguro;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string cnpjResponsavelSeguro;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string cpfResponsavelSeguro;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? idSeguradora;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string cnpjSeguradora;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string nomeSeguradora;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string numeroDaApolice;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string averbacoesDoSeguro;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string infoAdicionaisFisco;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string infoComplementaresContribuinte;

        /// <summary>
        /// Holds the whole XML text as one string. Nothing in this class limits its length or
        /// checks its content.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string arquivoXml;

        /// <summary>
        /// Primary key generated by the database: LINQ to SQL leaves it out of the INSERT and,
        /// after SubmitChanges, writes the generated value back through this setter, which raises
        /// the Id notification. A value assigned before insert is not sent.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                // Assigning the value already held is a no-op. For example, setting Id from 7 to 7
                // neither writes the field nor notifies, while 7 to 8 does both.
                if ((this.id != value))
                {
                    this.id = value;
                    // The field is written before the notification, so a handler that reads Id
                    // inside OnPropertyChanged already sees the new value.
                    this.OnPropertyChanged(this.PropertyNames.Id);
                }
            }
        }

        /// <summary>
        /// Version column: LINQ to SQL puts its value in the WHERE clause of UPDATE and DELETE and
        /// refreshes it afterwards. If another writer changed the row since it was read,
        /// SubmitChanges reports a change conflict instead of overwriting.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get
            {
                return this.timeStamp;
            }
            set
            {
                // == on byte arrays compares references, not contents. A new array holding the
                // same bytes counts as a change and notifies, while reassigning the very same
                // array, or null over null, does nothing.
                if (((this.timeStamp == value) 
                            == false))
                {
                    this.timeStamp = value;
                    this.OnPropertyChanged(this.PropertyNames.TimeStamp);
                }
            }
        }

        /// <summary>
        /// Plain int column with no nullability. An unassigned instance saves 0 here, not NULL, so
        /// 0 cannot be told apart from an explicit zero.
        /// </summary>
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
                    this.OnPropertyChanged(this.PropertyNames.IdEmpresa);
                }
            }
        }

        /// <summary>
        /// Same int pattern as IdEmpresa; the comparison is a simple value check, so only a
        /// different number reaches OnPropertyChanged.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdInscricaoEstadual
        {
            get
            {
                return this.idInscricaoEstadual;
            }
            set
            {
                if ((this.idInscricaoEstadual != value))
                {
                    this.idInscricaoEstadual = value;
                    this.OnPropertyChanged(this.PropertyNames.IdInscricaoEstadual);
                }
            }
        }

        /// <summary>
        /// Because LINQ to SQL fills rows through these setters, materializing a row raises one
        /// notification per column whose loaded value differs from the field default. A non-null
        /// Ambiente is one such case.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Ambiente
        {
            get
            {
                return this.ambiente;
            }
            set
            {
                // The static string.Equals is ordinal, case-sensitive and accepts nulls. "a" to
                // "A" is a change, null to null is not, and null to "" is a change because the two
                // are distinct values.
                if ((string.Equals(this.ambiente, value) == false))
                {
                    this.ambiente = value;
                    this.OnPropertyChanged(this.PropertyNames.Ambiente);
                }
            }
        }

        /// <summary>
        /// String column; a null value is written as NULL, and an empty string is stored as an
        /// empty string rather than NULL.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string SituacaoMDFe
        {
            get
            {
                return this.situacaoMDFe;
            }
            set
            {
                if ((string.Equals(this.situacaoMDFe, value) == false))
                {
                    this.situacaoMDFe = value;
                    this.OnPropertyChanged(this.PropertyNames.SituacaoMDFe);
                }
            }
        }

        /// <summary>
        /// Follows the same compare-then-notify rule as the other strings. Surrounding whitespace
        /// is part of the value, so "123 " and "123" count as different.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NumeroReciboSefaz
        {
            get
            {
                return this.numeroReciboSefaz;
            }
            set
            {
                if ((string.Equals(this.numeroReciboSefaz, value) == false))
                {
                    this.numeroReciboSefaz = value;
                    this.OnPropertyChanged(this.PropertyNames.NumeroReciboSefaz);
                }
            }
        }

        /// <summary>
        /// String column compared ordinally. Two values that differ only in letter case are treated
        /// as a change and saved as given.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string ChaveDeAcesso
        {
            get
            {
                return this.chaveDeAcesso;
            }
            set
            {
                if ((string.Equals(this.chaveDeAcesso, value) == false))
                {
                    this.chaveDeAcesso = value;
                    this.OnPropertyChanged(this.PropertyNames.ChaveDeAcesso);
                }
            }
        }

        /// <summary>
        /// Same string pattern; listeners are told of a change only when the text actually differs
        /// from what is stored.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NumeroProtocoloAutorizacao
        {
            get
            {
                return this.numeroProtocoloAutorizacao;
            }
            set
            {
                if ((string.Equals(this.numeroProtocoloAutorizacao, value) == false))
                {
                    this.numeroProtocoloAutorizacao = value;
                    this.OnPropertyChanged(this.PropertyNames.NumeroProtocoloAutorizacao);
                }
            }
        }

        /// <summary>
        /// Although it holds a code, this column is typed as string, so leading zeros in the text
        /// are kept exactly as assigned.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string CodigoDaUFDoEmitente
        {
            get
            {
                return this.codigoDaUFDoEmitente;
            }
            set
            {
                if ((string.Equals(this.codigoDaUFDoEmitente, value) == false))
                {
                    this.codigoDaUFDoEmitente = value;
                    this.OnPropertyChanged(this.PropertyNames.CodigoDaUFDoEmitente);
                }
            }
        }

        /// <summary>
        /// smallint on an int property: the setter accepts any int, but the column holds only
        /// -32768 to 32767. A value such as 40000 passes here and does not fit when the row is
        /// submitted.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType = "smallint")]
        public int TipoDoEmitente
        {
            get
            {
                return this.tipoDoEmitente;
            }
            set
            {
                if ((this.tipoDoEmitente != value))
                {
                    this.tipoDoEmitente = value;
                    this.OnPropertyChanged(this.PropertyNames.TipoDoEmitente);
                }
            }
        }

        /// <summary>
        /// Same smallint mapping and range limit as TipoDoEmitente; the setter does no range check
        /// of its own.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType = "smallint")]
        public int TipoDoTransportador
        {
            get
            {
                return this.tipoDoTransportador;
            }
            set
            {
                if ((this.tipoDoTransportador != value))
                {
                    this.tipoDoTransportador = value;
                    this.OnPropertyChanged(this.PropertyNames.TipoDoTransportador);
                }
            }
        }

        /// <summary>
        /// smallint column behind an int property. Values are compared as ints, so 1 to 1 raises
        /// nothing and 1 to 2 notifies.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType = "smallint")]
        public int ModeloDoManifesto
        {
            get
            {
                return this.modeloDoManifesto;
            }
            set
            {
                if ((this.modeloDoManifesto != value))
                {
                    this.modeloDoManifesto = value;
                    this.OnPropertyChanged(this.PropertyNames.ModeloDoManifesto);
                }
            }
        }

        /// <summary>
        /// Kept as a string rather than a number, so any formatting of the text, such as padding,
        /// is preserved and participates in the equality check.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string SerieDoManifesto
        {
            get
            {
                return this.serieDoManifesto;
            }
            set
            {
                if ((string.Equals(this.serieDoManifesto, value) == false))
                {
                    this.serieDoManifesto = value;
                    this.OnPropertyChanged(this.PropertyNames.SerieDoManifesto);
                }
            }
        }

        /// <summary>
        /// String column; like SerieDoManifesto it is compared as text, so "01" and "1" are
        /// different values here.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NumeroDoManifesto
        {
            get
            {
                return this.numeroDoManifesto;
            }
            set
            {
                if ((string.Equals(this.numeroDoManifesto, value) == false))
                {
                    this.numeroDoManifesto = value;
                    this.OnPropertyChanged(this.PropertyNames.NumeroDoManifesto);
                }
            }
        }

        /// <summary>
        /// Same string compare-then-notify pattern as the neighbouring columns.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string CodigoDoManifesto
        {
            get
            {
                return this.codigoDoManifesto;
            }
            set
            {
                if ((string.Equals(this.codigoDoManifesto, value) == false))
                {
                    this.codigoDoManifesto = value;
                    this.OnPropertyChanged(this.PropertyNames.CodigoDoManifesto);
                }
            }
        }

        /// <summary>
        /// Stored as a string; the class does not compute or verify it from the other manifest
        /// fields.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string DigitoVerificadorDoManifesto
        {
            get
            {
                return this.digitoVerificadorDoManifesto;
            }
            set
            {
                if ((string.Equals(this.digitoVerificadorDoManifesto, value) == false))
                {
                    this.digitoVerificadorDoManifesto = value;
                    this.OnPropertyChanged(this.PropertyNames.DigitoVerificadorDoManifesto);
                }
            }
        }

        /// <summary>
        /// smallint column behind an int property, with the same range limit as the other smallint
        /// codes.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType = "smallint")]
        public int Modal
        {
            get
            {
                return this.modal;
            }
            set
            {
                if ((this.modal != value))
                {
                    this.modal = value;
                    this.OnPropertyChanged(this.PropertyNames.Modal);
                }
            }
        }

        /// <summary>
        /// DateTime != compares ticks only and ignores Kind. Replacing a local time with a UTC time
        /// of the same clock reading raises no notification, while a one-tick difference does.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public DateTime DataDeEmissao
        {
            get
            {
                return this.dataDeEmissao;
            }
            set
            {
                if ((this.dataDeEmissao != value))
                {
                    this.dataDeEmissao = value;
                    this.OnPropertyChanged(this.PropertyNames.DataDeEmissao);
                }
            }
        }

        /// <summary>
        /// smallint code column; as with Modal, only a different int value reaches the field and
        /// the notification.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType = "smallint")]
        public int TipoDeEmissao
        {
            get
            {
                return this.tipoDeEmissao;
            }
            set
            {
                if ((this.tipoDeEmissao != value))
                {
                    this.tipoDeEmissao = value;
                    this.OnPropertyChanged(this.PropertyNames.TipoDeEmissao);
                }
            }
        }

        /// <summary>
        /// Another smallint-mapped int. A negative value passes the setter and must still fit the
        /// smallint range to be stored.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType = "smallint")]
        public int ProcessoDeEmissao
        {
            get
            {
                return this.processoDeEmissao;
            }
            set
            {
                if ((this.processoDeEmissao != value))
                {
                    this.processoDeEmissao = value;
                    this.OnPropertyChanged(this.PropertyNames.ProcessoDeEmissao);
                }
            }
        }

        /// <summary>
        /// String column compared with ordinal equality.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string VersaoDoProcessoDeEmissao
        {
            get
            {
                return this.versaoDoProcessoDeEmissao;
            }
            set
            {
                if ((string.Equals(this.versaoDoProcessoDeEmissao, value) == false))
                {
                    this.versaoDoProcessoDeEmissao = value;
                    this.OnPropertyChanged(this.PropertyNames.VersaoDoProcessoDeEmissao);
                }
            }
        }

        /// <summary>
        /// String column. The setter does not validate length or content, so any text, including
        /// null, is accepted and saved.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string SiglaDaUFInicio
        {
            get
            {
                return this.siglaDaUFInicio;
            }
            set
            {
                if ((string.Equals(this.siglaDaUFInicio, value) == false))
                {
                    this.siglaDaUFInicio = value;
                    this.OnPropertyChanged(this.PropertyNames.SiglaDaUFInicio);
                }
            }
        }

        /// <summary>
        /// Same string pattern as SiglaDaUFInicio.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string SiglaDaUFFim
        {
            get
            {
                return this.siglaDaUFFim;
            }
            set
            {
                if ((string.Equals(this.siglaDaUFFim, value) == false))
                {
                    this.siglaDaUFFim = value;
                    this.OnPropertyChanged(this.PropertyNames.SiglaDaUFFim);
                }
            }
        }

        /// <summary>
        /// Kept as text, so the setter does not reject non-numeric content.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string CodigoDoMunicipioInicio
        {
            get
            {
                return this.codigoDoMunicipioInicio;
            }
            set
            {
                if ((string.Equals(this.codigoDoMunicipioInicio, value) == false))
                {
                    this.codigoDoMunicipioInicio = value;
                    this.OnPropertyChanged(this.PropertyNames.CodigoDoMunicipioInicio);
                }
            }
        }

        /// <summary>
        /// String column; since comparison is case-sensitive, changing only capitalization is
        /// recorded as a change.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NomeDoMunicipioInicio
        {
            get
            {
                return this.nomeDoMunicipioInicio;
            }
            set
            {
                if ((string.Equals(this.nomeDoMunicipioInicio, value) == false))
                {
                    this.nomeDoMunicipioInicio = value;
                    this.OnPropertyChanged(this.PropertyNames.NomeDoMunicipioInicio);
                }
            }
        }

        /// <summary>
        /// String column following the shared compare-then-notify rule.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string VersaoModal
        {
            get
            {
                return this.versaoModal;
            }
            set
            {
                if ((string.Equals(this.versaoModal, value) == false))
                {
                    this.versaoModal = value;
                    this.OnPropertyChanged(this.PropertyNames.VersaoModal);
                }
            }
        }

        /// <summary>
        /// bool mapped to a smallint column. The setter notifies only when the flag flips between
        /// true and false.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType = "smallint")]
        public bool IsTransportadorTerceirizado
        {
            get
            {
                return this.isTransportadorTerceirizado;
            }
            set
            {
                if ((this.isTransportadorTerceirizado != value))
                {
                    this.isTransportadorTerceirizado = value;
                    this.OnPropertyChanged(this.PropertyNames.IsTransportadorTerceirizado);
                }
            }
        }

        /// <summary>
        /// String column; null and empty are distinct here, so clearing it with "" after null still
        /// notifies.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Ciot
        {
            get
            {
                return this.ciot;
            }
            set
            {
                if ((string.Equals(this.ciot, value) == false))
                {
                    this.ciot = value;
                    this.OnPropertyChanged(this.PropertyNames.Ciot);
                }
            }
        }

        /// <summary>
        /// This column and CnpjResponsavelCiot are independent properties: setting one never clears
        /// or checks the other.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string CpfResponsavelCiot
        {
            get
            {
                return this.cpfResponsavelCiot;
            }
            set
            {
                if ((string.Equals(this.cpfResponsavelCiot, value) == false))
                {
                    this.cpfResponsavelCiot = value;
                    this.OnPropertyChanged(this.PropertyNames.CpfResponsavelCiot);
                }
            }
        }

        /// <summary>
        /// String column with the same ordinal comparison as the rest.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string CnpjResponsavelCiot
        {
            get
            {
                return this.cnpjResponsavelCiot;
            }
            set
            {
                if ((string.Equals(this.cnpjResponsavelCiot, value) == false))
                {
                    this.cnpjResponsavelCiot = value;
                    this.OnPropertyChanged(this.PropertyNames.CnpjResponsavelCiot);
                }
            }
        }

        /// <summary>
        /// Like the Ciot pair, this and CnpjContratante are set separately, and nothing here
        /// enforces that only one is filled.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string CpfContratante
        {
            get
            {
                return this.cpfContratante;
            }
            set
            {
                if ((string.Equals(this.cpfContratante, value) == false))
                {
                    this.cpfContratante = value;
                    this.OnPropertyChanged(this.PropertyNames.CpfContratante);
                }
            }
        }

        /// <summary>
        /// String column following the shared compare-then-notify rule.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string CnpjContratante
        {
            get
            {
                return this.cnpjContratante;
            }
            set
            {
                if ((string.Equals(this.cnpjContratante, value) == false))
                {
                    this.cnpjContratante = value;
                    this.OnPropertyChanged(this.PropertyNames.CnpjContratante);
                }
            }
        }

        /// <summary>
        /// Holds all entries in one string column, so the setter compares the whole text.
        /// Reordering the same entries counts as a change.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string SiglasDasUFsDoPercurso
        {
            get
            {
                return this.siglasDasUFsDoPercurso;
            }
            set
            {
                if ((string.Equals(this.siglasDasUFsDoPercurso, value) == false))
                {
                    this.siglasDasUFsDoPercurso = value;
                    this.OnPropertyChanged(this.PropertyNames.SiglasDasUFsDoPercurso);
                }
            }
        }

        /// <summary>
        /// String column; a null assignment stores NULL.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string CodigoAgendamentoPorto
        {
            get
            {
                return this.codigoAgendamentoPorto;
            }
            set
            {
                if ((string.Equals(this.codigoAgendamentoPorto, value) == false))
                {
                    this.codigoAgendamentoPorto = value;
                    this.OnPropertyChanged(this.PropertyNames.CodigoAgendamentoPorto);
                }
            }
        }

        /// <summary>
        /// bool mapped to smallint. Other insurance fields below are not cleared or validated when
        /// this flag changes.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType = "smallint")]
        public bool IsPossuiSeguro
        {
            get
            {
                return this.isPossuiSeguro;
            }
            set
            {
                if ((this.isPossuiSeguro != value))
                {
                    this.isPossuiSeguro = value;
                    this.OnPropertyChanged(this.PropertyNames.IsPossuiSeguro);
                }
            }
        }

        /// <summary>
        /// Nullable comparison: null to null is unchanged, while null to 0 or 0 to null is a
        /// change. A null value is written as NULL in the smallint column.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType = "smallint")]
        public int? TipoDeResponsavelSeguro
        {
            get
            {
                return this.tipoDeResponsavelSeguro;
            }
            set
            {
                if ((this.tipoDeResponsavelSeguro != value))
                {
                    this.tipoDeResponsavelSeguro = value;
                    this.OnPropertyChanged(this.PropertyNames.TipoDeResponsavelSeguro);
                }
            }
        }

        /// <summary>
        /// This and CpfResponsavelSeguro are separate string columns with no cross-check between
        /// them.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string CnpjResponsavelSeguro
        {
            get
            {
                return this.cnpjResponsavelSeguro;
            }
            set
            {
                if ((string.Equals(this.cnpjResponsavelSeguro, value) == false))
                {
                    this.cnpjResponsavelSeguro = value;
                    this.OnPropertyChanged(this.PropertyNames.CnpjResponsavelSeguro);
                }
            }
        }

        /// <summary>
        /// String column using the shared ordinal compare-then-notify rule.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string CpfResponsavelSeguro
        {
            get
            {
                return this.cpfResponsavelSeguro;
            }
            set
            {
                if ((string.Equals(this.cpfResponsavelSeguro, value) == false))
                {
                    this.cpfResponsavelSeguro = value;
                    this.OnPropertyChanged(this.PropertyNames.CpfResponsavelSeguro);
                }
            }
        }

        /// <summary>
        /// Nullable int column: setting it to null after a number notifies and later saves NULL.
        /// Lifted != treats 0 and null as different.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int? IdSeguradora
        {
            get
            {
                return this.idSeguradora;
            }
            set
            {
                if ((this.idSeguradora != value))
                {
                    this.idSeguradora = value;
                    this.OnPropertyChanged(this.PropertyNames.IdSeguradora);
                }
            }
        }

        /// <summary>
        /// String column kept independently of IdSeguradora; setting one does not update the other.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string CnpjSeguradora
        {
            get
            {
                return this.cnpjSeguradora;
            }
            set
            {
                if ((string.Equals(this.cnpjSeguradora, value) == false))
                {
                    this.cnpjSeguradora = value;
                    this.OnPropertyChanged(this.PropertyNames.CnpjSeguradora);
                }
            }
        }

        /// <summary>
        /// String column; text is saved exactly as assigned, including letter case.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NomeSeguradora
        {
            get
            {
                return this.nomeSeguradora;
            }
            set
            {
                if ((string.Equals(this.nomeSeguradora, value) == false))
                {
                    this.nomeSeguradora = value;
                    this.OnPropertyChanged(this.PropertyNames.NomeSeguradora);
                }
            }
        }

        /// <summary>
        /// String column following the same pattern as the other insurance fields.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NumeroDaApolice
        {
            get
            {
                return this.numeroDaApolice;
            }
            set
            {
                if ((string.Equals(this.numeroDaApolice, value) == false))
                {
                    this.numeroDaApolice = value;
                    this.OnPropertyChanged(this.PropertyNames.NumeroDaApolice);
                }
            }
        }

        /// <summary>
        /// All entries sit in one string, so editing any part replaces and compares the whole
        /// value.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string AverbacoesDoSeguro
        {
            get
            {
                return this.averbacoesDoSeguro;
            }
            set
            {
                if ((string.Equals(this.averbacoesDoSeguro, value) == false))
                {
                    this.averbacoesDoSeguro = value;
                    this.OnPropertyChanged(this.PropertyNames.AverbacoesDoSeguro);
                }
            }
        }

        /// <summary>
        /// Free-text column compared ordinally; trailing spaces or line breaks make a value differ.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string InfoAdicionaisFisco
        {
            get
            {
                return this.infoAdicionaisFisco;
            }
            set
            {
                if ((string.Equals(this.infoAdicionaisFisco, value) == false))
                {
                    this.infoAdicionaisFisco = value;
                    this.OnPropertyChanged(this.PropertyNames.InfoAdicionaisFisco);
                }
            }
        }

        /// <summary>
        /// Free-text column with the same comparison rule as InfoAdicionaisFisco.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string InfoComplementaresContribuinte
        {
            get
            {
                return this.infoComplementaresContribuinte;
            }
            set
            {
                if ((string.Equals(this.infoComplementaresContribuinte, value) == false))
                {
                    this.infoComplementaresContribuinte = value;
                    this.OnPropertyChanged(this.PropertyNames.InfoComplementaresContribuinte);
                }
            }
        }

        /// <summary>
        /// Holds the full XML as text. When two distinct strings have equal length, the equality
        /// check scans their contents, so reassigning an equal copy of a large document costs a
        /// full comparison and raises nothing.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string ArquivoXml
        {
            get
            {
                return this.arquivoXml;
            }
            set
            {
                // Only a textual difference replaces the stored XML and notifies. A separate copy
                // with identical content leaves the existing string in place.
                if ((string.Equals(this.arquivoXml, value) == false))
                {
                    this.arquivoXml = value;
                    this.OnPropertyChanged(this.PropertyNames.ArquivoXml);
                }
            }
        }
    }
}
