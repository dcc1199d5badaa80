/*
 * Declares an empty class named Itens that has no members.
 */
namespace DataTransfer.DTO
{
    public class Itens
    {
    }
}
