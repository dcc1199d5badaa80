/*
 * Maps rows of the VeiculoDeMDFe table through LINQ to SQL attributes: a generated key, a row
 * version and three integer links, IdMDFe, IdVeiculo and IdProprietario. Each setter stores the
 * value and calls OnPropertyChanged only when it changes. BOChanged can be subscribed to another
 * object's property-change event so that a new IdMDFe on that object is copied into this entity.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Reflection;
using Domain.entity;

namespace DataAccess.Entity
{
    [Table( Name = "VeiculoDeMDFe" )]
    public class VeiculoDeMDFeEntity : BasicEntity
    {
        #region campos

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int id;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private byte[] timeStamp;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int idMDFe;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int idVeiculo;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int idProprietario;

        #endregion campos

        #region propriedades

        /// <summary>
        /// IsDbGenerated means the database assigns this key on insert and LINQ to SQL writes it
        /// back here.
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
        /// This is the version column LINQ to SQL uses to detect concurrent edits. Equals on arrays
        /// compares references, so a new array with the same bytes still notifies.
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

        [Column]
        public int IdVeiculo
        {
            get
            {
                return idVeiculo;
            }
            set
            {
                if ( idVeiculo != value )
                {
                    idVeiculo = value;
                    OnPropertyChanged( PropertyNames.IdVeiculo );
                }
            }
        }

        /// <summary>
        /// This is a plain int, so it defaults to 0 until it is set and cannot hold null.
        /// </summary>
        [Column]
        public int IdProprietario
        {
            get
            {
                return idProprietario;
            }
            set
            {
                if ( idProprietario != value )
                {
                    idProprietario = value;
                    OnPropertyChanged( PropertyNames.IdProprietario );
                }
            }
        }

        #endregion propriedades

        /// <summary>
        /// Only a notification named IdMDFe is acted on. The sender's IdMDFe is read by reflection
        /// and assigned through the setter, so a change to 15 there sets 15 here. A missing
        /// property, a null value or a non-int value throws, and the empty catch keeps the previous
        /// IdMDFe.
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
