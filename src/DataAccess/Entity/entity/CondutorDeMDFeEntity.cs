/*
 * Maps rows of the CondutorDeMDFe table to objects through LINQ to SQL attributes: a generated
 * key, a row version and two integer links, IdMDFe and IdCondutor. Each setter stores the value
 * and calls OnPropertyChanged only when it differs from the current one. BOChanged can be attached
 * to another object's property-change event so that its IdMDFe is copied here whenever it changes.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Reflection;
using Domain.entity;

namespace DataAccess.Entity
{
    [Table(Name = "CondutorDeMDFe")]
    public class CondutorDeMDFeEntity : BasicEntity
    {
        #region campos

        /// <summary>
        /// Hidden from the debugger so that only the mapped properties show when inspecting an
        /// instance.
        /// </summary>
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int id;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private byte[] timeStamp;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int idMDFe;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int idCondutor;

        #endregion campos

        #region propriedades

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
        /// LINQ to SQL uses this version column on update and delete to detect concurrent edits.
        /// Equals on arrays compares references, so a new array with identical bytes still counts
        /// as a change.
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
        public int IdCondutor
        {
            get
            {
                return idCondutor;
            }
            set
            {
                if ( idCondutor != value )
                {
                    idCondutor = value;
                    OnPropertyChanged( PropertyNames.IdCondutor );
                }
            }
        }

        #endregion propriedades

        /// <summary>
        /// Only a change named IdMDFe is handled. The sender's IdMDFe is read by reflection and
        /// assigned here, so a sender whose IdMDFe becomes 42 sets this one to 42. If the property
        /// is missing, null or not an int, the exception is swallowed and the value here stays as
        /// it was.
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
