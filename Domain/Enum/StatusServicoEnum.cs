/*
 * Declares no members, so it holds no values.
 */
namespace Domain.Enum
{
    public class StatusServicoEnum
    {
    }
}
