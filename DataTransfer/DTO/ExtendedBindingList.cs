namespace DataTransfer.DTO
{
    /// <summary>A BindingList that can be built from the items it starts with.</summary>
    public class ExtendedBindingList<T> : System.ComponentModel.BindingList<T>
    {
        public ExtendedBindingList()
        {
        }

        public ExtendedBindingList(System.Collections.Generic.IList<T> itens) : base(itens)
        {
        }

        /// <summary>Adds an item as it is read, without announcing the change to the list's listeners.</summary>
        public void AddItem(T item)
        {
            var avisa = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            Add(item);
            RaiseListChangedEvents = avisa;
        }
    }
}
