/*
 * Contract with one lookup returning the MoedaBO for an integer id.
 */
using Domain.Financeiro;
namespace DataAccess.Repository
{
    public interface IMoedaRepository
    {
            MoedaBO ConsultaMoeda(int id);
}
}
