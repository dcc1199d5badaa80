namespace DataAccess.Repository
{
    public interface IGrupoDeEstoqueRepository
    {
    }
}
