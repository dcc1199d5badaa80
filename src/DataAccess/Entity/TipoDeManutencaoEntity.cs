/*
 * Maps rows of the TipoDeManutencao table for LINQ to SQL: a description, an active flag and
 * free-text notes, with no foreign keys and no change handlers. Each setter notifies through
 * BasicEntity only when the new value differs from the stored one.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Domain.entity;
using Infra;

namespace DataAccess.Entity
{
    [Table(Name = "TipoDeManutencao")]
    public class TipoDeManutencaoEntity : BasicEntity
    {
        #region Fields

        private int _id;

        private byte[] _rowVersion;

        private string _descricao;

        private bool _isAtivo;

        private string _observacoes;

        #endregion

        #region Columns

        /// <summary>
        /// Filled by the database on insert and read back by LINQ to SQL.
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
        /// Row version for concurrency checks, compared by array reference rather than by contents.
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
        /// Ordinal, case-sensitive comparison that accepts null. Null and an empty string count as
        /// different values.
        /// </summary>
        [Column]
        public string Descricao
        {
            get { return _descricao; }
            set
            {
                if (!string.Equals(_descricao, value))
                {
                    _descricao = value;
                    NotifyPropertyChanging("Descricao");
                }
            }
        }

        /// <summary>
        /// The DbType declares the database column as smallint, while the property exposes it as a
        /// bool.
        /// </summary>
        [Column(DbType = "smallint")]
        public bool IsAtivo
        {
            get { return _isAtivo; }
            set
            {
                if (_isAtivo != value)
                {
                    _isAtivo = value;
                    NotifyPropertyChanging("IsAtivo");
                }
            }
        }

        [Column]
        public string Observacoes
        {
            get { return _observacoes; }
            set
            {
                if (!string.Equals(_observacoes, value))
                {
                    _observacoes = value;
                    NotifyPropertyChanging("Observacoes");
                }
            }
        }
        #endregion
    }
}
