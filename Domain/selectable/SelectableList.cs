namespace Domain.selectable
{
    public class SelectableList
    {
    }
}
