namespace Domain.entity
{
    /// <summary>Where an entity records the properties it changed: each one added is notified as changed.</summary>
    public class UpdatedProperties
    {
        private readonly BasicEntity entity;

        public UpdatedProperties(BasicEntity entity)
        {
            this.entity = entity;
        }

        /// <summary>
        /// Records nothing itself: each name goes straight to RaisePropertyChanged, so adding a
        /// name twice raises it twice.
        /// </summary>
        public void Add(string propertyName)
        {
            entity.RaisePropertyChanged(propertyName);
        }
    }
}
