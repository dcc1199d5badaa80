namespace Domain.selectable
{
    public class SelectableListFactory
    {
    }
}
