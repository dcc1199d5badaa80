/*
 * Maps a row of the DeducaoDeBaseDeClassificaoDeGraos table for LINQ to SQL, pairing two integer
 * ids, IdVariavel and IdVariavelDeducao, behind the same compare, notify-changing, write,
 * notify-changed setters used for CustoVariavelDeLavouraEntity. BOChanged can be attached as a
 * PropertyChanged handler on another object so that changes to that object's like-named properties
 * are copied into this entity through those setters, which in turn raise this entity's own
 * notifications.
 */
using Domain.entity;
using System;
using System.Diagnostics;
using System.Data.Linq.Mapping;

namespace DataAccess.Entity
{
    [Table(Name = "DeducaoDeBaseDeClassificaoDeGraos")]
    public class DeducaoDeBaseDeClassificaoDeGraosEntity : BasicEntity
    {
        #region Attributes and Properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] bttimeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idIdVariavel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idIdVariavelDeducao;

        /// <summary>
        /// primary key: DeducaoDeBaseDeClassificaoDeGraos.Id
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get
            {
                return idId;
            }
            set
            {
                if (idId != value)
                {
                    // advise
                    SendPropertyChanging();
                    // work
                    idId = value;
                    SendPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// DeducaoDeBaseDeClassificaoDeGraos.TimeStamp
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get
            {
                return bttimeStamp;
            }
            set
            {
                // Arrays compare by reference here, so a new array with the same bytes still
                // counts as a change.
                if (!object.Equals(bttimeStamp, value))
                {
                    // advise
                    SendPropertyChanging();
                    // work
                    bttimeStamp = value;
                    SendPropertyChanged("TimeStamp");
                }
            }
        }

        /// <summary>
        /// DeducaoDeBaseDeClassificaoDeGraos.IdVariavel
        /// </summary>
        [Column]
        public int IdVariavel
        {
            get
            {
                return idIdVariavel;
            }
            set
            {
                if (idIdVariavel != value)
                {
                    // advise
                    SendPropertyChanging();
                    // work
                    idIdVariavel = value;
                    SendPropertyChanged("IdVariavel");
                }
            }
        }

        /// <summary>
        /// DeducaoDeBaseDeClassificaoDeGraos.IdVariavelDeducao
        /// </summary>
        [Column]
        public int IdVariavelDeducao
        {
            get
            {
                return idIdVariavelDeducao;
            }
            set
            {
                if (idIdVariavelDeducao != value)
                {
                    // advise
                    SendPropertyChanging();
                    // work
                    idIdVariavelDeducao = value;
                    SendPropertyChanged("IdVariavelDeducao");
                }
            }
        }
        #endregion

        #region PropagateINotifyPropertyChanges Helpers

        /// <summary>
        /// Matches the PropertyChangedEventHandler signature and reads the changed value from the
        /// sender by name through reflection, so the sender only needs public properties called
        /// IdVariavel or IdVariavelDeducao holding int values; any other property name, including
        /// null, falls to default and changes nothing.
        /// </summary>
        public void BOChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any exception is swallowed: a sender without the named property (GetProperty returns
            // null) or whose value is not a boxed int throws, and this entity keeps its previous
            // value without notifying.
            try
            {
                switch (e.PropertyName)
                {
                    case "IdVariavel":
                        // Example: a sender raises PropertyChanged for "IdVariavel" while its
                        // IdVariavel is 7; this entity's IdVariavel becomes 7 through its setter,
                        // which notifies only if the value was not already 7.
                        this.IdVariavel = (int)sender.GetType().GetProperty(e.PropertyName).GetValue(sender, null);
                        break;
                    case "IdVariavelDeducao":
                        this.IdVariavelDeducao = (int)sender.GetType().GetProperty(e.PropertyName).GetValue(sender, null);
                        break;
                    default:
                        break;
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
