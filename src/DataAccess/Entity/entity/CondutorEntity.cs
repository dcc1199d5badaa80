/*
 * Maps rows of the Condutor table through LINQ to SQL attributes, holding a generated key, a row
 * version, an optional IdFornecedor link, an active flag and two text fields, Cpf and Nome. Every
 * setter compares the new value with the stored one and calls OnPropertyChanged only on a real
 * change. Setting a property to the value it already has therefore raises no notification.
 */
using System;
using System.Linq.Expressions;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;

namespace DataAccess.Entity
{
    [Table(Name = "Condutor")]
    public class CondutorEntity : BasicEntity
    {
        #region campos

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int id;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private byte[] timeStamp;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int? idFornecedor;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private bool isAtivo;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string cpf;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string nome;

        #endregion campos

        #region propriedades

        /// <summary>
        /// IsDbGenerated lets the database assign the key on insert, and LINQ to SQL then writes
        /// the new value back into this property.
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
        /// This is the version column checked for optimistic concurrency. The comparison is by
        /// array reference, so any newly assigned array notifies, even one holding the same bytes.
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

        /// <summary>
        /// Nullable comparison: null against null is equal and raises nothing, while null against 5
        /// counts as a change.
        /// </summary>
        [Column]
        public int? IdFornecedor
        {
            get
            {
                return idFornecedor;
            }
            set
            {
                if ( idFornecedor != value )
                {
                    idFornecedor = value;
                    OnPropertyChanged( PropertyNames.IdFornecedor );
                }
            }
        }

        /// <summary>
        /// The bool is stored in a smallint column, and LINQ to SQL converts between the two types.
        /// </summary>
        [Column( DbType = "smallint" )]
        public bool IsAtivo
        {
            get
            {
                return isAtivo;
            }
            set
            {
                if ( isAtivo != value )
                {
                    isAtivo = value;
                    OnPropertyChanged( PropertyNames.IsAtivo );
                }
            }
        }

        /// <summary>
        /// Ordinal comparison is case-sensitive, so changing "a" to "A" notifies, and null is equal
        /// only to null.
        /// </summary>
        [Column]
        public string Cpf
        {
            get
            {
                return cpf;
            }
            set
            {
                if ( !string.Equals( cpf, value, StringComparison.Ordinal ) )
                {
                    cpf = value;
                    OnPropertyChanged( PropertyNames.Cpf );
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
