namespace DataAccess.Repository
{
    public class FazendaRepository : IFazendaRepository
    {
    }
}
