/*
 * Contract with a single method returning a list of ImovelRuralBO objects.
 */
using System.Collections.Generic;
using Domain.Imobilizado;
namespace DataAccess.Repository
{
    public interface IImovelRuralRepository
    {
            List<ImovelRuralBO> ListaImoveis();
}
}
