/*
 * Declares one query returning ConhecimentoDeTransporteBO items selected by an origem text and
 * origin ids.
 */
namespace Domain.interfaces
{
    public interface IConhecimentoDeTransporteRepository
    {
        System.Collections.Generic.List<Domain.ConhecimentoDeTransporteBO> ListaConhecimentos(string origem, System.Collections.Generic.IEnumerable<int> idsOrigens);
    }
}
