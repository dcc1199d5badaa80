namespace Domain.selectable
{
    public class SelectableItem
    {
    }
}
