namespace DataAccess.Repository
{
    public interface IFazendaRepository
    {
    }
}
