/*
 * Maps rows of the ProdutoPredominanteDeMDFe table through LINQ to SQL attributes. It holds a
 * generated key, a row version, an IdMDFe link, an integer TipoDeCarga and five text columns:
 * Descricao, Gtin, Ncm, CepCarregamento and CepDescarregamento. Every setter stores the value and
 * calls OnPropertyChanged only when it differs from the current one. BOChanged lets this entity
 * follow another object's IdMDFe: when that object reports a change to it, the new value is copied
 * here through the normal setter.
 */
using System;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Reflection;
using Domain.entity;

namespace DataAccess.Entity
{
    [Table(Name = "ProdutoPredominanteDeMDFe")]
    public class ProdutoPredominanteDeMDFeEntity : BasicEntity
    {
        #region campos

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int id;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private byte[] timeStamp;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int idMDFe;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int tipoDeCarga;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string descricao;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string gtin;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string ncm;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string cepCarregamento;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string cepDescarregamento;

        #endregion campos

        #region propriedades

        /// <summary>
        /// The database generates this key on insert, and LINQ to SQL writes the result back into
        /// the property.
        /// </summary>
        [Column( IsPrimaryKey = true, IsDbGenerated = true )]
        public override int Id
        {
            get { return id; }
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
        /// This is the version column LINQ to SQL uses to detect concurrent edits. Arrays are
        /// compared by reference, so even a byte-identical new array counts as a change.
        /// </summary>
        [Column( IsVersion = true )]
        public override byte[] TimeStamp
        {
            get { return timeStamp; }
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
        /// This is the value that BOChanged overwrites, and it raises its own notification only if
        /// the copied number differs.
        /// </summary>
        [Column]
        public int IdMDFe
        {
            get
            {
                return idMDFe;
            }
            set
            {
                if ( idMDFe != value )
                {
                    idMDFe = value;
                    OnPropertyChanged( PropertyNames.IdMDFe );
                }
            }
        }

        /// <summary>
        /// The int is kept in a smallint column, so any value must fit that column's range when it
        /// is saved.
        /// </summary>
        [Column( DbType = "smallint" )]
        public int TipoDeCarga
        {
            get
            {
                return tipoDeCarga;
            }
            set
            {
                if ( tipoDeCarga != value )
                {
                    tipoDeCarga = value;
                    OnPropertyChanged( PropertyNames.TipoDeCarga );
                }
            }
        }

        [Column]
        public string Descricao
        {
            get
            {
                return descricao;
            }
            set
            {
                // All five string setters compare ordinally: the comparison is case-sensitive,
                // null equals only null, and an empty string is not equal to null.
                if ( !string.Equals( descricao, value, StringComparison.Ordinal ) )
                {
                    descricao = value;
                    OnPropertyChanged( PropertyNames.Descricao );
                }
            }
        }

        [Column]
        public string Gtin
        {
            get
            {
                return gtin;
            }
            set
            {
                if ( !string.Equals( gtin, value, StringComparison.Ordinal ) )
                {
                    gtin = value;
                    OnPropertyChanged( PropertyNames.Gtin );
                }
            }
        }

        [Column]
        public string Ncm
        {
            get
            {
                return ncm;
            }
            set
            {
                if ( !string.Equals( ncm, value, StringComparison.Ordinal ) )
                {
                    ncm = value;
                    OnPropertyChanged( PropertyNames.Ncm );
                }
            }
        }

        [Column]
        public string CepCarregamento
        {
            get
            {
                return cepCarregamento;
            }
            set
            {
                if ( !string.Equals( cepCarregamento, value, StringComparison.Ordinal ) )
                {
                    cepCarregamento = value;
                    OnPropertyChanged( PropertyNames.CepCarregamento );
                }
            }
        }

        [Column]
        public string CepDescarregamento
        {
            get
            {
                return cepDescarregamento;
            }
            set
            {
                if ( !string.Equals( cepDescarregamento, value, StringComparison.Ordinal ) )
                {
                    cepDescarregamento = value;
                    OnPropertyChanged( PropertyNames.CepDescarregamento );
                }
            }
        }

        #endregion propriedades

        /// <summary>
        /// Changes to any property other than IdMDFe are ignored. For a sender whose IdMDFe changed
        /// to 7, reflection reads 7 and assigns it here. A missing property, a null value or a
        /// non-int value throws, and the empty catch leaves the current IdMDFe unchanged.
        /// </summary>
        public void BOChanged( object sender, PropertyChangedEventArgs e )
        {
            if ( e.PropertyName != "IdMDFe" ) return;

            try
            {
                IdMDFe = ( int )sender.GetType().GetProperty( "IdMDFe" ).GetValue( sender, null );
            }
            catch {}
        }
    }
}
