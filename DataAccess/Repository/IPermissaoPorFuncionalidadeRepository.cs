namespace DataAccess.Repository
{
    public interface IPermissaoPorFuncionalidadeRepository
    {
    }
}
