/*
 * Maps one row of the Cobertura table through LINQ to SQL attributes, linking an animal, a date, a
 * name and an optional reference. As in the other entities, a setter stores the value and adds its
 * property name to updatedProperties only when the new value differs from the current one.
 */
using Domain.entity;
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity
{
    [Table(Name = "Cobertura")]
    public class CoberturaEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _idAnimal;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _dataDaCobertura;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _nomeDoTouro;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _idPesagemVacinacao;

        #region Columns
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { _id = value; updatedProperties.Add("Id"); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Object.Equals(_timeStamp, value)) { _timeStamp = value; updatedProperties.Add("TimeStamp"); } } }

        [Column]
        public int IdAnimal { get => _idAnimal; set { if (_idAnimal != value) { _idAnimal = value; updatedProperties.Add("IdAnimal"); } } }

        [Column]
        public DateTime DataDaCobertura { get => _dataDaCobertura; set { if (!Object.Equals(_dataDaCobertura, value)) { _dataDaCobertura = value; updatedProperties.Add("DataDaCobertura"); } } }

        /// <summary>
        /// Object.Equals on strings compares characters, so an equal string from another source
        /// records no change, while null and "" count as different.
        /// </summary>
        [Column]
        public string NomeDoTouro { get => _nomeDoTouro; set { if (!Object.Equals(_nomeDoTouro, value)) { _nomeDoTouro = value; updatedProperties.Add("NomeDoTouro"); } } }

        /// <summary>
        /// Null here means the row references no record in that column; switching between null and
        /// a number is recorded.
        /// </summary>
        [Column]
        public int? IdPesagemVacinacao { get => _idPesagemVacinacao; set { if (!Object.Equals(_idPesagemVacinacao, value)) { _idPesagemVacinacao = value; updatedProperties.Add("IdPesagemVacinacao"); } } }
        #endregion
    }
}
