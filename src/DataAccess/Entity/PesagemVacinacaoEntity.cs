/*
 * Maps rows of the PesagemVacinacao table for LINQ to SQL: the date it took place, a required
 * livestock location and an optional storage location. Setters assign and notify through
 * BasicEntity only on an actual change. The item and insumo entities hold this record's key as
 * IdPesagemVacinacao, copied through their change handlers.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Domain.entity;
using Domain;

namespace DataAccess.Entity
{
    [Table(Name = "PesagemVacinacao")]
    public class PesagemVacinacaoEntity : BasicEntity
    {
        #region Fields

        private int _id;

        private byte[] _rowVersion;

        private DateTime _dataRealizacao;

        private int _idLocalDePecuaria;

        private int? _idLocalDeArmazenagem;

        #endregion

        #region Columns

        /// <summary>
        /// Assigned by the database on insert and read back by LINQ to SQL.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    _id = value;
                    NotifyPropertyChanging("Id");
                }
            }
        }

        /// <summary>
        /// Concurrency version. Object.Equals on byte arrays compares references, not contents.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get { return _rowVersion; }
            set
            {
                if (!Object.Equals(_rowVersion, value))
                {
                    _rowVersion = value;
                    NotifyPropertyChanging("TimeStamp");
                }
            }
        }

        /// <summary>
        /// DateTime.Equals compares ticks and ignores Kind, so the same tick count with a different
        /// Kind is not treated as a change.
        /// </summary>
        [Column]
        public DateTime DataRealizacao
        {
            get { return _dataRealizacao; }
            set
            {
                if (!DateTime.Equals(_dataRealizacao, value))
                {
                    _dataRealizacao = value;
                    NotifyPropertyChanging("DataRealizacao");
                }
            }
        }

        [Column]
        public int IdLocalDePecuaria
        {
            get { return _idLocalDePecuaria; }
            set
            {
                if (_idLocalDePecuaria != value)
                {
                    _idLocalDePecuaria = value;
                    NotifyPropertyChanging("IdLocalDePecuaria");
                }
            }
        }

        /// <summary>
        /// Nullable: setting null when the value is already null raises nothing.
        /// </summary>
        [Column]
        public int? IdLocalDeArmazenagem
        {
            get { return _idLocalDeArmazenagem; }
            set
            {
                if (_idLocalDeArmazenagem != value)
                {
                    _idLocalDeArmazenagem = value;
                    NotifyPropertyChanging("IdLocalDeArmazenagem");
                }
            }
        }

        #endregion
    }
}
