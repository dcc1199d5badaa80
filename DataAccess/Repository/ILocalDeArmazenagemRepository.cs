/*
 * Contract for LocalDeArmazenagemBO: fetch one by id, list all locais, or list only the permitted
 * local ids.
 */
using System.Collections.Generic;
using Domain.Estoques;
namespace DataAccess.Repository
{
    public interface ILocalDeArmazenagemRepository
    {
            LocalDeArmazenagemBO ConsultaLocal(int idLocal);
        List<int> ListaIdsDosLocaisPermitidos();
        List<LocalDeArmazenagemBO> ListaLocais();
}
}
