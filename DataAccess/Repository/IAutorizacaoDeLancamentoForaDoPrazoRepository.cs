/*
 * Contract with one method, ListaAutorizacoesVigentes, which lists
 * AutorizacaoDeLancamentoForaDoPrazoBO objects for a user id.
 */
namespace DataAccess.Repository
{
    public interface IAutorizacaoDeLancamentoForaDoPrazoRepository
    {
        System.Collections.Generic.List<Domain.ContabilidadeGerencial.AutorizacaoDeLancamentoForaDoPrazoBO> ListaAutorizacoesVigentes(int idUsuario);
    }
}
