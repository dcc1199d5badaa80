/*
 * Maps rows of the UnidadeDeNegocio table through LINQ to SQL attributes: a generated key, a row
 * version, a name, an optional IdUnidadeMae and an Ativa flag. Every setter compares before
 * storing and calls OnPropertyChanged only on an actual change. Rows can refer to another unit
 * through IdUnidadeMae, or leave it null.
 */
using System;
using System.Linq.Expressions;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;

namespace DataAccess.Entity
{
    [Table(Name = "UnidadeDeNegocio")]
    public class UnidadeDeNegocioEntity : BasicEntity
    {
        #region campos

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int id;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private byte[] timeStamp;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string nome;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int? idUnidadeMae;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private bool ativa;

        #endregion campos

        #region propriedades

        /// <summary>
        /// The database generates this key on insert, and LINQ to SQL writes it back into the
        /// property.
        /// </summary>
        [Column( IsPrimaryKey = true, IsDbGenerated = true )]
        public override int Id
        {
            get
            {
                return id;
            }
            set
            {
                if ( id != value )
                {
                    id = value;
                    OnPropertyChanged( PropertyNames.Id );
                }
            }
        }

        /// <summary>
        /// LINQ to SQL checks this version column on update and delete. Because arrays are compared
        /// by reference, a new array notifies even when its content is the same.
        /// </summary>
        [Column( IsVersion = true )]
        public override byte[] TimeStamp
        {
            get
            {
                return timeStamp;
            }
            set
            {
                if ( !Equals( timeStamp, value ) )
                {
                    timeStamp = value;
                    OnPropertyChanged( PropertyNames.TimeStamp );
                }
            }
        }

        [Column]
        public string Nome
        {
            get
            {
                return nome;
            }
            set
            {
                if ( !string.Equals( nome, value, StringComparison.Ordinal ) )
                {
                    nome = value;
                    OnPropertyChanged( PropertyNames.Nome );
                }
            }
        }

        /// <summary>
        /// Nullable comparison: null to null raises nothing, while going from 3 to null or from
        /// null to 3 notifies.
        /// </summary>
        [Column]
        public int? IdUnidadeMae
        {
            get
            {
                return idUnidadeMae;
            }
            set
            {
                if ( idUnidadeMae != value )
                {
                    idUnidadeMae = value;
                    OnPropertyChanged( PropertyNames.IdUnidadeMae );
                }
            }
        }

        /// <summary>
        /// The bool is stored in a smallint column, and LINQ to SQL converts the value in both
        /// directions.
        /// </summary>
        [Column( DbType = "smallint" )]
        public bool Ativa
        {
            get
            {
                return ativa;
            }
            set
            {
                if ( ativa != value )
                {
                    ativa = value;
                    OnPropertyChanged( PropertyNames.Ativa );
                }
            }
        }

        #endregion propriedades
    }
}
