namespace DataAccess.Repository
{
    public interface ITalhaoRepository
    {
    }
}
