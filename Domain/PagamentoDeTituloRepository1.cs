/*
 * A class with no members of its own, declared as implementing IPagamentoDeTituloRepository1.
 */
namespace Domain
{
    public class PagamentoDeTituloRepository1 : IPagamentoDeTituloRepository1
    {
    }
}
