/*
 * Declares an empty class in the Constants namespace with no members.
 */
namespace Constants
{
    public class ConstTipoOrigem
    {
    }
}
