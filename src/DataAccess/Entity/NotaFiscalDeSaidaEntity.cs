/*
 * Maps one row of the NotaFiscalDeSaida table through LINQ to SQL attributes: each public property
 * with a Column attribute is one column, with a backing field hidden from the debugger. Every
 * setter follows the same pattern. It compares the incoming value with the stored one using a
 * comparison chosen for the type, writes the field only on a difference, and then calls the
 * inherited SendPropertyChanging with the key from Fields. Because the field is already updated
 * when that call runs, the callee sees the new value, and assigning an equal value makes no call
 * at all. The class holds data only, and no property is computed from another.
 */
using Domain.entity;
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity
{
    /// <summary>
    /// Binds the class to the NotaFiscalDeSaida table; the property names double as column names
    /// because no Column attribute here sets Name.
    /// </summary>
    [Table(Name = "NotaFiscalDeSaida")]
    public class NotaFiscalDeSaidaEntity : BasicEntity
    {
        /// <summary>
        /// Hidden from debugger windows so that only the Id property appears when an instance is
        /// inspected.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _id;

        /// <summary>
        /// The value is generated by the database on insert, so an unsaved instance reports 0 and
        /// the setter is normally reached only when LINQ to SQL materializes or refreshes the row.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get
            {
                return _id;
            }

            set
            {
                if (this._id != value)
                {
                    this._id = value;
                    this.SendPropertyChanging(BasicEntity.Fields.Id);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        byte[] _timeStamp;

        /// <summary>
        /// Marks the version column, so LINQ to SQL compares it on update and delete and reports a
        /// conflict when the row was changed elsewhere in the meantime.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get
            {
                return this._timeStamp;
            }

            set
            {
                // Arrays do not override Equals, so this is a reference test: two distinct arrays
                // {1, 2} and {1, 2} count as different and the call is made.
                if (!Object.Equals(this._timeStamp, value))
                {
                    this._timeStamp = value;
                    this.SendPropertyChanging(BasicEntity.Fields.TimeStamp);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _tipoDeNotaFiscal;

        /// <summary>
        /// The column is declared smallint while the property is int, so only values from -32768 to
        /// 32767 match the declared column type.
        /// </summary>
        [Column(DbType = "smallint")]
        public int TipoDeNotaFiscal
        {
            get
            {
                return _tipoDeNotaFiscal;
            }
            set
            {
                if (_tipoDeNotaFiscal != value)
                {
                    _tipoDeNotaFiscal = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.TipoDeNotaFiscal);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime _dataDeEmissao;

        [Column]
        public DateTime DataDeEmissao
        {
            get
            {
                return _dataDeEmissao;
            }
            set
            {
                // DateTime.Equals compares only ticks, so a Utc value and a Local value with the
                // same ticks count as equal; the stored Kind then stays as it was and no call is
                // made.
                if (!DateTime.Equals(_dataDeEmissao, value))
                {
                    _dataDeEmissao = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.DataDeEmissao);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime _dataDeSaida;

        /// <summary>
        /// Non-nullable, so the row always carries a value, and an instance never assigned one
        /// holds DateTime.MinValue.
        /// </summary>
        [Column]
        public DateTime DataDeSaida
        {
            get
            {
                return _dataDeSaida;
            }
            set
            {
                if (!DateTime.Equals(_dataDeSaida, value))
                {
                    _dataDeSaida = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.DataDeSaida);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _numeroNotaFiscal;

        [Column]
        public string NumeroNotaFiscal
        {
            get
            {
                return _numeroNotaFiscal;
            }
            set
            {
                // The comparison is ordinal and therefore case-sensitive; null and the empty
                // string also count as different, so changing one into the other triggers the
                // call.
                if (!String.Equals(_numeroNotaFiscal, value, StringComparison.Ordinal))
                {
                    _numeroNotaFiscal = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.NumeroNotaFiscal);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _serieNotaFiscal;

        [Column]
        public string SerieNotaFiscal
        {
            get
            {
                return _serieNotaFiscal;
            }
            set
            {
                if (!String.Equals(_serieNotaFiscal, value, StringComparison.Ordinal))
                {
                    _serieNotaFiscal = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.SerieNotaFiscal);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _idEmpresa;

        /// <summary>
        /// A plain int, so an unassigned instance holds 0 rather than null; the nullable Id columns
        /// further down are the ones that can be left empty.
        /// </summary>
        [Column]
        public int IdEmpresa
        {
            get
            {
                return _idEmpresa;
            }
            set
            {
                if (_idEmpresa != value)
                {
                    _idEmpresa = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.IdEmpresa);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _idCliente;

        [Column]
        public int IdCliente
        {
            get
            {
                return _idCliente;
            }
            set
            {
                if (_idCliente != value)
                {
                    _idCliente = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.IdCliente);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        decimal _valorTotalDosProdutos;

        [Column]
        public decimal ValorTotalDosProdutos
        {
            get
            {
                return _valorTotalDosProdutos;
            }
            set
            {
                // Decimal equality compares numeric value, not scale: replacing 10.5m with 10.50m
                // counts as equal, so the field keeps 10.5m and no call is made.
                if (!Decimal.Equals(_valorTotalDosProdutos, value))
                {
                    _valorTotalDosProdutos = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.ValorTotalDosProdutos);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        decimal _valorAcrescimosEDescontos;

        [Column]
        public decimal ValorAcrescimosEDescontos
        {
            get
            {
                return _valorAcrescimosEDescontos;
            }
            set
            {
                if (!Decimal.Equals(_valorAcrescimosEDescontos, value))
                {
                    _valorAcrescimosEDescontos = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.ValorAcrescimosEDescontos);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        decimal _valorLiquido;

        /// <summary>
        /// Stored exactly as assigned; nothing in this class derives it from ValorTotalDosProdutos
        /// or ValorAcrescimosEDescontos, so any relation between the three has to be set by whoever
        /// fills the entity.
        /// </summary>
        [Column]
        public decimal ValorLiquido
        {
            get
            {
                return _valorLiquido;
            }
            set
            {
                if (!Decimal.Equals(_valorLiquido, value))
                {
                    _valorLiquido = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.ValorLiquido);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _chaveDeAcesso;

        /// <summary>
        /// Compared ordinally like the other strings, so a value that differs only in letter case
        /// or in surrounding whitespace counts as a change.
        /// </summary>
        [Column]
        public string ChaveDeAcesso
        {
            get
            {
                return _chaveDeAcesso;
            }
            set
            {
                if (!String.Equals(_chaveDeAcesso, value, StringComparison.Ordinal))
                {
                    _chaveDeAcesso = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.ChaveDeAcesso);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _idNaturezaDeOperacao;

        [Column]
        public int IdNaturezaDeOperacao
        {
            get
            {
                return _idNaturezaDeOperacao;
            }
            set
            {
                if (_idNaturezaDeOperacao != value)
                {
                    _idNaturezaDeOperacao = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.IdNaturezaDeOperacao);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _observacoes;

        [Column]
        public string Observacoes
        {
            get
            {
                return _observacoes;
            }
            set
            {
                if (!String.Equals(_observacoes, value, StringComparison.Ordinal))
                {
                    _observacoes = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.Observacoes);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int? _idAnoAgricola;

        /// <summary>
        /// Nullable, so the column may hold null, which is the value of an instance where this was
        /// never assigned.
        /// </summary>
        [Column]
        public int? IdAnoAgricola
        {
            get
            {
                return _idAnoAgricola;
            }
            set
            {
                // Nullable<int> has no two-argument Equals of its own, so this calls Object.Equals
                // on the boxed values: two nulls are equal, 5 and 5 are equal, and null versus 0
                // counts as a change.
                if (!Nullable<int>.Equals(_idAnoAgricola, value))
                {
                    _idAnoAgricola = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.IdAnoAgricola);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int? _idInscricaoEstadual;

        [Column]
        public int? IdInscricaoEstadual
        {
            get
            {
                return _idInscricaoEstadual;
            }
            set
            {
                if (!Nullable<int>.Equals(_idInscricaoEstadual, value))
                {
                    _idInscricaoEstadual = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.IdInscricaoEstadual);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int? _idPesagem;

        [Column]
        public int? IdPesagem
        {
            get
            {
                return _idPesagem;
            }
            set
            {
                if (!Nullable<int>.Equals(_idPesagem, value))
                {
                    _idPesagem = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.IdPesagem);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _idTipo;

        /// <summary>
        /// Unlike TipoDeNotaFiscal, this column has no DbType, so it keeps the default int mapping.
        /// </summary>
        [Column]
        public int IdTipo
        {
            get
            {
                return _idTipo;
            }
            set
            {
                if (_idTipo != value)
                {
                    _idTipo = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.IdTipo);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _dispensaConfirmacao;

        /// <summary>
        /// A bool property mapped to a smallint column, so LINQ to SQL converts between the two
        /// when it reads and writes the row.
        /// </summary>
        [Column(DbType = "smallint")]
        public bool DispensaConfirmacao
        {
            get
            {
                return _dispensaConfirmacao;
            }
            set
            {
                if (_dispensaConfirmacao != value)
                {
                    _dispensaConfirmacao = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.DispensaConfirmacao);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _arquivoXml;

        /// <summary>
        /// Holds the whole XML document as one string, and the ordinal comparison in the setter
        /// walks the full text whenever the lengths match.
        /// </summary>
        [Column]
        public string ArquivoXml
        {
            get
            {
                return _arquivoXml;
            }
            set
            {
                if (!String.Equals(_arquivoXml, value, StringComparison.Ordinal))
                {
                    _arquivoXml = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.ArquivoXml);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _numeroReciboSefaz;

        /// <summary>
        /// This and the two Sefaz properties after it are plain strings with no format check here;
        /// any text, including null, is stored as given.
        /// </summary>
        [Column]
        public string NumeroReciboSefaz
        {
            get
            {
                return _numeroReciboSefaz;
            }
            set
            {
                if (!String.Equals(_numeroReciboSefaz, value, StringComparison.Ordinal))
                {
                    _numeroReciboSefaz = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.NumeroReciboSefaz);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _codigoSituacaoSefaz;

        [Column]
        public string CodigoSituacaoSefaz
        {
            get
            {
                return _codigoSituacaoSefaz;
            }
            set
            {
                if (!String.Equals(_codigoSituacaoSefaz, value, StringComparison.Ordinal))
                {
                    _codigoSituacaoSefaz = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.CodigoSituacaoSefaz);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _motivoRejeicaoSefaz;

        [Column]
        public string MotivoRejeicaoSefaz
        {
            get
            {
                return _motivoRejeicaoSefaz;
            }
            set
            {
                if (!String.Equals(_motivoRejeicaoSefaz, value, StringComparison.Ordinal))
                {
                    _motivoRejeicaoSefaz = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.MotivoRejeicaoSefaz);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int? _finalidade;

        /// <summary>
        /// A nullable int on a smallint column, so both null and values from -32768 to 32767 fit
        /// the declared type.
        /// </summary>
        [Column(DbType = "smallint")]
        public int? Finalidade
        {
            get
            {
                return _finalidade;
            }
            set
            {
                if (!Nullable<int>.Equals(_finalidade, value))
                {
                    _finalidade = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.Finalidade);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int? _isConsumidorFinal;

        /// <summary>
        /// Although named like a flag, this is a nullable int rather than a bool, so null, 0, 1 or
        /// any other small integer can be stored.
        /// </summary>
        [Column(DbType = "smallint")]
        public int? IsConsumidorFinal
        {
            get
            {
                return _isConsumidorFinal;
            }
            set
            {
                if (!Nullable<int>.Equals(_isConsumidorFinal, value))
                {
                    _isConsumidorFinal = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.IsConsumidorFinal);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _informacoesAdicionaisFisco;

        /// <summary>
        /// This field and InformacoesComplementares are separate columns with the same ordinal
        /// comparison, so text moved from one to the other changes both and makes one call for
        /// each.
        /// </summary>
        [Column]
        public string InformacoesAdicionaisFisco
        {
            get
            {
                return _informacoesAdicionaisFisco;
            }
            set
            {
                if (!String.Equals(_informacoesAdicionaisFisco, value, StringComparison.Ordinal))
                {
                    _informacoesAdicionaisFisco = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.InformacoesAdicionaisFisco);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _informacoesComplementares;

        [Column]
        public string InformacoesComplementares
        {
            get
            {
                return _informacoesComplementares;
            }
            set
            {
                if (!String.Equals(_informacoesComplementares, value, StringComparison.Ordinal))
                {
                    _informacoesComplementares = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.InformacoesComplementares);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int? _idTransportadora;

        [Column]
        public int? IdTransportadora
        {
            get
            {
                return _idTransportadora;
            }
            set
            {
                if (!Nullable<int>.Equals(_idTransportadora, value))
                {
                    _idTransportadora = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.IdTransportadora);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _placaDoVeiculo;

        /// <summary>
        /// The ordinal comparison makes "ABC1234" and "abc1234" different values, so a change of
        /// letter case alone is recorded.
        /// </summary>
        [Column]
        public string PlacaDoVeiculo
        {
            get
            {
                return _placaDoVeiculo;
            }
            set
            {
                if (!String.Equals(_placaDoVeiculo, value, StringComparison.Ordinal))
                {
                    _placaDoVeiculo = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.PlacaDoVeiculo);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int? _idUnidadeDaFederacaoDoVeiculo;

        /// <summary>
        /// Nullable and independent of PlacaDoVeiculo: either can be set without the other, since
        /// the class does not tie them together.
        /// </summary>
        [Column]
        public int? IdUnidadeDaFederacaoDoVeiculo
        {
            get
            {
                return _idUnidadeDaFederacaoDoVeiculo;
            }
            set
            {
                if (!Nullable<int>.Equals(_idUnidadeDaFederacaoDoVeiculo, value))
                {
                    _idUnidadeDaFederacaoDoVeiculo = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.IdUnidadeDaFederacaoDoVeiculo);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _placaDoReboque;

        /// <summary>
        /// Same pattern as PlacaDoVeiculo, with IdUnidadeDaFederacaoDoReboque as its separate
        /// nullable partner column.
        /// </summary>
        [Column]
        public string PlacaDoReboque
        {
            get
            {
                return _placaDoReboque;
            }
            set
            {
                if (!String.Equals(_placaDoReboque, value, StringComparison.Ordinal))
                {
                    _placaDoReboque = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.PlacaDoReboque);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int? _idUnidadeDaFederacaoDoReboque;

        [Column]
        public int? IdUnidadeDaFederacaoDoReboque
        {
            get
            {
                return _idUnidadeDaFederacaoDoReboque;
            }
            set
            {
                if (!Nullable<int>.Equals(_idUnidadeDaFederacaoDoReboque, value))
                {
                    _idUnidadeDaFederacaoDoReboque = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.IdUnidadeDaFederacaoDoReboque);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int? _modalidadeFrete;

        /// <summary>
        /// Another nullable int on a smallint column; the class places no limit on which codes are
        /// valid.
        /// </summary>
        [Column(DbType = "smallint")]
        public int? ModalidadeFrete
        {
            get
            {
                return _modalidadeFrete;
            }
            set
            {
                if (!Nullable<int>.Equals(_modalidadeFrete, value))
                {
                    _modalidadeFrete = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.ModalidadeFrete);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _situacaoNFe;

        /// <summary>
        /// Kept as a free string beside CodigoSituacaoSefaz and MotivoRejeicaoSefaz, and no setter
        /// here keeps these values in step with each other.
        /// </summary>
        [Column]
        public string SituacaoNFe
        {
            get
            {
                return _situacaoNFe;
            }
            set
            {
                if (!String.Equals(_situacaoNFe, value, StringComparison.Ordinal))
                {
                    _situacaoNFe = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.SituacaoNFe);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int? _idPedido;

        [Column]
        public int? IdPedido
        {
            get
            {
                return _idPedido;
            }
            set
            {
                if (!Nullable<int>.Equals(_idPedido, value))
                {
                    _idPedido = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.IdPedido);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int? _idLocalDeEntrega;

        /// <summary>
        /// Last mapped column; like IdPedido it is a nullable int that can stay null when the
        /// invoice has no related record.
        /// </summary>
        [Column]
        public int? IdLocalDeEntrega
        {
            get
            {
                return _idLocalDeEntrega;
            }
            set
            {
                if (!Nullable<int>.Equals(_idLocalDeEntrega, value))
                {
                    _idLocalDeEntrega = value;
                    this.SendPropertyChanging(NotaFiscalDeSaidaEntity.Fields.IdLocalDeEntrega);
                }
            }
        }
    }
}
