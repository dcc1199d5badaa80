/*
 * Contract with one call, ConsultaUltimaVersao, returning a VersaoDePermissaoPorFuncionalidadeBO.
 */
namespace DataAccess.Repository
{
    public interface IVersaoDePermissaoPorFuncionalidadeRepository
    {
        Domain.Administracao.VersaoDePermissaoPorFuncionalidadeBO ConsultaUltimaVersao();
    }
}
