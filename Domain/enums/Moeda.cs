namespace Domain.enums
{
    /// <summary>Currencies the code refers to by id (table Moeda): the Real is the first one registered.</summary>
    public enum Moeda
    {
        Real = 1
    }
}
