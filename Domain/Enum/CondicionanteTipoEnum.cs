/*
 * An empty class that declares no members of its own.
 */
namespace Domain.Enum
{
    public class CondicionanteTipoEnum
    {
    }
}
