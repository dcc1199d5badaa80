/*
 * Contract fetching the PermissaoPorFuncionalidadeBO for a perfil id and interface element id.
 */
namespace DataAccess.Repository
{
    public interface IPermissaoPorFuncionalidadeRepository
    {
        Domain.PermissaoPorFuncionalidadeBO ConsultaPermissao(int idPerfil, int idElementoDeInterface);
    }
}
