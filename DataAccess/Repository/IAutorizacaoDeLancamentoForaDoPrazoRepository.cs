namespace DataAccess.Repository
{
    public interface IAutorizacaoDeLancamentoForaDoPrazoRepository
    {
    }
}
