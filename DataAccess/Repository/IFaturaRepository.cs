namespace DataAccess.Repository
{
    public interface IFaturaRepository
    {
    }
}
