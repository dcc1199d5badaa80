/*
 * Contract that looks up one GrupoDeEstoqueBO by its integer id.
 */
namespace DataAccess.Repository
{
    public interface IGrupoDeEstoqueRepository
    {
        Domain.Estoques.GrupoDeEstoqueBO ConsultaGrupo(int idGrupo);
    }
}
