namespace DataAccess.Repository
{
    public interface IVariedadeRepository
    {
    }
}
