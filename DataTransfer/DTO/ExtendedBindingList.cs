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
    }
}
