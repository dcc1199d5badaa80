/*
 * Maps one row of the ResumoNFe table through LINQ to SQL attributes, holding identifiers, issuer
 * data, amount, dates and status codes as plain columns. Every setter checks whether the value
 * actually changes and only then stores it and adds the property name to the inherited
 * updatedProperties collection, so rewriting an entity with the same data leaves that collection
 * unchanged. Id comes from the database on insert and TimeStamp is the row version used for update
 * conflict checks. Three integer properties are stored in smallint columns.
 */
using Domain.entity;
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity
{
    [Table(Name = "ResumoNFe")]
    public class ResumoNFeEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _timeStamp;
        /// <summary>
        /// Identifiers and documents are kept as strings, so any leading zeros survive unchanged.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _nsu;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _chaveDeAcesso;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _cnpj;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _cpf;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _razaoSocial;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _inscricaoEstadual;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _dataDeEmissao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _tipoDeOperacao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _valor;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _digestValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _dataDoRecebimento;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _numeroDoProtocolo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _situacaoNFe;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _codigoManifestacao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _cnpjCpfDestinatario;

        #region Columns
        /// <summary>
        /// The key is generated by the database; a new instance carries 0 until the insert assigns
        /// the real value through this setter.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { _id = value; updatedProperties.Add("Id"); } } }

        /// <summary>
        /// The array is compared by reference, so a freshly read version array with the same bytes
        /// is still recorded as changed.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Object.Equals(_timeStamp, value)) { _timeStamp = value; updatedProperties.Add("TimeStamp"); } } }

        [Column]
        public string Nsu { get => _nsu; set { if (!Object.Equals(_nsu, value)) { _nsu = value; updatedProperties.Add("Nsu"); } } }

        [Column]
        public string ChaveDeAcesso { get => _chaveDeAcesso; set { if (!Object.Equals(_chaveDeAcesso, value)) { _chaveDeAcesso = value; updatedProperties.Add("ChaveDeAcesso"); } } }

        [Column]
        public string Cnpj { get => _cnpj; set { if (!Object.Equals(_cnpj, value)) { _cnpj = value; updatedProperties.Add("Cnpj"); } } }

        [Column]
        public string Cpf { get => _cpf; set { if (!Object.Equals(_cpf, value)) { _cpf = value; updatedProperties.Add("Cpf"); } } }

        [Column]
        public string RazaoSocial { get => _razaoSocial; set { if (!Object.Equals(_razaoSocial, value)) { _razaoSocial = value; updatedProperties.Add("RazaoSocial"); } } }

        [Column]
        public string InscricaoEstadual { get => _inscricaoEstadual; set { if (!Object.Equals(_inscricaoEstadual, value)) { _inscricaoEstadual = value; updatedProperties.Add("InscricaoEstadual"); } } }

        /// <summary>
        /// Comparison uses ticks, so equal instants with different Kind are treated as unchanged.
        /// </summary>
        [Column]
        public DateTime DataDeEmissao { get => _dataDeEmissao; set { if (!Object.Equals(_dataDeEmissao, value)) { _dataDeEmissao = value; updatedProperties.Add("DataDeEmissao"); } } }

        /// <summary>
        /// The property is int but the column is smallint, so stored values must fit -32768 to
        /// 32767; this applies to SituacaoNFe and CodigoManifestacao too.
        /// </summary>
        [Column(DbType = "smallint")]
        public int TipoDeOperacao { get => _tipoDeOperacao; set { if (_tipoDeOperacao != value) { _tipoDeOperacao = value; updatedProperties.Add("TipoDeOperacao"); } } }

        /// <summary>
        /// Decimal equality ignores trailing zeros, so 10.0m replacing 10.00m is not recorded as a
        /// change.
        /// </summary>
        [Column]
        public decimal Valor { get => _valor; set { if (!Object.Equals(_valor, value)) { _valor = value; updatedProperties.Add("Valor"); } } }

        /// <summary>
        /// An empty string and null are different values here, so replacing one with the other is
        /// recorded.
        /// </summary>
        [Column]
        public string DigestValue { get => _digestValue; set { if (!Object.Equals(_digestValue, value)) { _digestValue = value; updatedProperties.Add("DigestValue"); } } }

        [Column]
        public DateTime DataDoRecebimento { get => _dataDoRecebimento; set { if (!Object.Equals(_dataDoRecebimento, value)) { _dataDoRecebimento = value; updatedProperties.Add("DataDoRecebimento"); } } }

        [Column]
        public string NumeroDoProtocolo { get => _numeroDoProtocolo; set { if (!Object.Equals(_numeroDoProtocolo, value)) { _numeroDoProtocolo = value; updatedProperties.Add("NumeroDoProtocolo"); } } }

        /// <summary>
        /// Compared as int with !=, so only a numerically different status is recorded.
        /// </summary>
        [Column(DbType = "smallint")]
        public int SituacaoNFe { get => _situacaoNFe; set { if (_situacaoNFe != value) { _situacaoNFe = value; updatedProperties.Add("SituacaoNFe"); } } }

        [Column(DbType = "smallint")]
        public int CodigoManifestacao { get => _codigoManifestacao; set { if (_codigoManifestacao != value) { _codigoManifestacao = value; updatedProperties.Add("CodigoManifestacao"); } } }

        /// <summary>
        /// Holds one string for a document number, compared by content like the other string
        /// columns.
        /// </summary>
        [Column]
        public string CnpjCpfDestinatario { get => _cnpjCpfDestinatario; set { if (!Object.Equals(_cnpjCpfDestinatario, value)) { _cnpjCpfDestinatario = value; updatedProperties.Add("CnpjCpfDestinatario"); } } }
        #endregion
    }
}
