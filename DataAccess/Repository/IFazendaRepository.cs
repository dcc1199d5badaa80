/*
 * Contract implemented by FazendaRepository: list all Fazenda rows, or fetch one by id.
 */
namespace DataAccess.Repository
{
    public interface IFazendaRepository
    {
        System.Collections.Generic.List<Domain.entity.Fazenda> ListaFazendas();
        Domain.entity.Fazenda Consulta(int idFazenda);
    }
}
