namespace DataAccess.Repository
{
    public class TalhaoRepository : ITalhaoRepository
    {
    }
}
