/*
 * Maps one row of the AbastecimentoDeCombustivel table to an object through LINQ to SQL attribute
 * mapping, with a private field behind each mapped column. Each setter compares the incoming value
 * with the stored one and, only when they differ, stores it and appends the property name to the
 * updatedProperties collection inherited from BasicEntity. Assigning an unchanged value therefore
 * records nothing. Id is filled in by the database, and TimeStamp is the version column LINQ to
 * SQL checks on updates.
 */
using Domain.entity;
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity
{
    [Table(Name = "AbastecimentoDeCombustivel")]
    public class AbastecimentoDeCombustivelEntity : BasicEntity
    {
        /// <summary>
        /// Backing fields are hidden from debugger variable windows, so inspection shows each value
        /// once, through its property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _idAnoAgricola;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _idLocalDeArmazenagem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _idItemDeEstoque;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _idItemDeImobilizado;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _dataReferencia;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _quantidade;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _horimetroOdometro;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _idOperacao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _idOperador;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _idFazenda;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _idUsuario;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _dataEHora;

        #region Columns
        /// <summary>
        /// The database supplies Id on insert, so a new entity holds the default 0 until LINQ to
        /// SQL assigns the generated key back through this setter, which then records "Id".
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { _id = value; updatedProperties.Add("Id"); } } }

        /// <summary>
        /// Object.Equals compares arrays by reference, so assigning a new array with identical
        /// bytes still counts as a change.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Object.Equals(_timeStamp, value)) { _timeStamp = value; updatedProperties.Add("TimeStamp"); } } }

        [Column]
        public int IdAnoAgricola { get => _idAnoAgricola; set { if (_idAnoAgricola != value) { _idAnoAgricola = value; updatedProperties.Add("IdAnoAgricola"); } } }

        [Column]
        public int IdLocalDeArmazenagem { get => _idLocalDeArmazenagem; set { if (_idLocalDeArmazenagem != value) { _idLocalDeArmazenagem = value; updatedProperties.Add("IdLocalDeArmazenagem"); } } }

        [Column]
        public int IdItemDeEstoque { get => _idItemDeEstoque; set { if (_idItemDeEstoque != value) { _idItemDeEstoque = value; updatedProperties.Add("IdItemDeEstoque"); } } }

        /// <summary>
        /// Object.Equals treats two nulls as equal and null versus a number as different, so a
        /// change is recorded only when nullness or the number itself changes.
        /// </summary>
        [Column]
        public int? IdItemDeImobilizado { get => _idItemDeImobilizado; set { if (!Object.Equals(_idItemDeImobilizado, value)) { _idItemDeImobilizado = value; updatedProperties.Add("IdItemDeImobilizado"); } } }

        /// <summary>
        /// DateTime equality compares ticks only, so the same instant with a different Kind records
        /// no change.
        /// </summary>
        [Column]
        public DateTime DataReferencia { get => _dataReferencia; set { if (!Object.Equals(_dataReferencia, value)) { _dataReferencia = value; updatedProperties.Add("DataReferencia"); } } }

        /// <summary>
        /// Decimal equality ignores scale: assigning 2.50m over 2.5m is equal, so nothing is
        /// recorded and 2.5m is kept.
        /// </summary>
        [Column]
        public decimal Quantidade { get => _quantidade; set { if (!Object.Equals(_quantidade, value)) { _quantidade = value; updatedProperties.Add("Quantidade"); } } }

        /// <summary>
        /// Plain int comparison; assigning 0 to a fresh entity records nothing because 0 is already
        /// the default.
        /// </summary>
        [Column]
        public int HorimetroOdometro { get => _horimetroOdometro; set { if (_horimetroOdometro != value) { _horimetroOdometro = value; updatedProperties.Add("HorimetroOdometro"); } } }

        [Column]
        public int? IdOperacao { get => _idOperacao; set { if (!Object.Equals(_idOperacao, value)) { _idOperacao = value; updatedProperties.Add("IdOperacao"); } } }

        [Column]
        public int? IdOperador { get => _idOperador; set { if (!Object.Equals(_idOperador, value)) { _idOperador = value; updatedProperties.Add("IdOperador"); } } }

        [Column]
        public int? IdFazenda { get => _idFazenda; set { if (!Object.Equals(_idFazenda, value)) { _idFazenda = value; updatedProperties.Add("IdFazenda"); } } }

        [Column]
        public int IdUsuario { get => _idUsuario; set { if (_idUsuario != value) { _idUsuario = value; updatedProperties.Add("IdUsuario"); } } }

        [Column]
        public DateTime DataEHora { get => _dataEHora; set { if (!Object.Equals(_dataEHora, value)) { _dataEHora = value; updatedProperties.Add("DataEHora"); } } }
        #endregion
    }
}
