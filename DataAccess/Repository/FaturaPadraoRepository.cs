namespace DataAccess.Repository
{
    public class FaturaPadraoRepository
    {
    }
}
