/*
 * Contract fetching an InscricaoEstadualBO by id or by number string, plus a parameterless
 * CriaPool.
 */
using Domain.Vendas;
namespace DataAccess.Repository
{
    public interface IInscricaoEstadualRepository
    {
            InscricaoEstadualBO Consulta(int idInscricao);
        InscricaoEstadualBO Consulta(string numero);
        void CriaPool();
}
}
