/*
 * An interface with an empty body, so it adds no required members.
 */
namespace DataAccess.Repository
{
    public interface IFichaDeAplicacaoDeInsumosRepository
    {
    }
}
