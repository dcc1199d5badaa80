/*
 * Declares an empty interface, so implementing it adds no members or obligations.
 */
namespace Domain
{
    public interface IPagamentoDeTituloRepository1
    {
    }
}
