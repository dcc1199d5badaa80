/*
 * Maps rows of the UnidadeDaFederacao table through LINQ to SQL attributes, holding a generated
 * key, a row version and two strings, Sigla and Nome. Each setter writes its field and calls
 * OnPropertyChanged only when the new value differs from the stored one.
 */
using System;
using System.Linq.Expressions;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;

namespace DataAccess.Entity
{
    [Table(Name = "UnidadeDaFederacao")]
    public class UnidadeDaFederacaoEntity : BasicEntity
    {
        #region campos

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int id;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private byte[] timeStamp;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string sigla;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string nome;

        #endregion campos

        #region propriedades

        /// <summary>
        /// The key is assigned by the database on insert and copied back here by LINQ to SQL.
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
        /// This is the version column for optimistic concurrency. The comparison is by array
        /// reference, so a new array always notifies, even when its bytes match.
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
        public string Sigla
        {
            get
            {
                return sigla;
            }
            set
            {
                // Ordinal comparison is case-sensitive: replacing "sp" with "SP" notifies, while
                // assigning the same string again does not.
                if ( !string.Equals( sigla, value, StringComparison.Ordinal ) )
                {
                    sigla = value;
                    OnPropertyChanged( PropertyNames.Sigla );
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

        #endregion propriedades
    }
}
