/*
 * Contract for listing GranjaBO objects, either all of them or only those matching given ids.
 */
using System.Collections.Generic;
using Domain.Racoes;
namespace DataAccess.Repository
{
    public interface IGranjaRepository
    {
            List<Domain.Racoes.GranjaBO> ListaGranjas();
        List<Domain.Racoes.GranjaBO> ListaGranjas(IEnumerable<int> idsGranjas);
}
}
