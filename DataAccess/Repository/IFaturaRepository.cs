/*
 * Contract for invoice lists by ids. ConsultaFaturasPelosIds also sets each FaturaBO's
 * DataFornecimento from its grain sale contracts.
 */
namespace DataAccess.Repository
{
    public interface IFaturaRepository
    {
        System.Collections.Generic.List<Domain.Vendas.FaturaBO> ListaFaturas(System.Collections.Generic.IEnumerable<int> idsFaturas);
        System.Collections.Generic.List<Domain.Vendas.FaturaBO> ConsultaFaturasPelosIds(System.Collections.Generic.List<int> idsFaturas);
    }
}
