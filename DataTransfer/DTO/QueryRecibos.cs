/*
 * Declares a class with no members, so an instance carries no data.
 */
namespace DataTransfer.DTO
{
    public class QueryRecibos
    {
    }
}
