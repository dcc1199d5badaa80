/*
 * Declares no members, so it only names a type for implementers.
 */
namespace Domain.interfaces
{
    public interface ICategoriaDeFinanciamentoRepository
    {
    }
}
