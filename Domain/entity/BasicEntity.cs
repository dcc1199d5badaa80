using System.ComponentModel;
using System.Xml.Serialization;

namespace Domain.entity
{
    /// <summary>
    /// Base of every LINQ to SQL mapped class: the key, the row version, the state a DAO gives it and the property-change
    /// notification, which the entities raise under several names (all of them reach OnPropertyChanged).
    /// </summary>
    public class BasicEntity : INotifyPropertyChanged
    {
        public const string ID_PROPERTY_ENTITY = "Id";
        public const string TIMESTAMP_PROPERTY_ENTITY = "TimeStamp";

        /// <summary>
        /// One instance shared by every entity; PropertyNames returns this same object.
        /// </summary>
        public static readonly Fields Fields = new Fields();

        protected readonly UpdatedProperties updatedProperties;

        public BasicEntity()
        {
            // Bound to this entity: every name added to it is raised as PropertyChanged here.
            updatedProperties = new UpdatedProperties(this);
        }

        protected Fields PropertyNames => Fields;

        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;

        private int id;
        private byte[] timeStamp;

        /// <summary>
        /// The mapped classes override Id and TimeStamp with their own fields, so this storage is
        /// bypassed for them.
        /// </summary>
        public virtual int Id
        {
            get => id;
            set
            {
                if (id == value) return;
                id = value;
                OnPropertyChanged(ID_PROPERTY_ENTITY);
            }
        }

        public virtual byte[] TimeStamp
        {
            get => timeStamp;
            set
            {
                // Equals on byte arrays compares references. A new array with the same bytes still
                // raises TimeStamp; the same array does not.
                if (Equals(timeStamp, value)) return;
                timeStamp = value;
                OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY);
            }
        }

        /// <summary>
        /// XmlIgnore keeps State and HasErrors out of XML serialization.
        /// </summary>
        [XmlIgnore]
        public int State { get; set; }

        [XmlIgnore]
        public bool HasErrors { get; set; }

        /// <summary>
        /// Every named helper below ends here, so an override sees all change notifications,
        /// whichever name the entity uses.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The Id and TimeStamp setters never reach this; PropertyChanging is raised only by the
        /// helpers that call it.
        /// </summary>
        protected void OnPropertyChanging(string propertyName)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        /// <summary>Without a name, called before a value is set (LINQ to SQL's change tracking). With a name, src's entities
        /// call it after the value is set (NotaDeDebitoEntity, TipoDeManutencaoEntity, …): it announces the change, so that
        /// the business objects listening through EntityChanged take the new key.</summary>
        protected void SendPropertyChanging(string propertyName = null)
        {
            OnPropertyChanging(propertyName);
            if (propertyName != null) OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Raises PropertyChanging then PropertyChanged for the same name, whereas
        /// SendPropertyChanging skips the second when the name is null.
        /// </summary>
        protected void NotifyPropertyChanging(string propertyName)
        {
            OnPropertyChanging(propertyName);
            OnPropertyChanged(propertyName);
        }

        protected void SendPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        protected internal void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        protected void OnEntityPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        protected void OnStaticPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        protected void BOOnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }
    }
}
