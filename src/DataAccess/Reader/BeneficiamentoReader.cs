/*
 * Loads one beneficiamento by id together with its products. If the id is not found it returns
 * null without querying products. Otherwise the products whose IdBeneficiamento matches are
 * attached to the result, ordered by Id.
 */
using System.Data.Linq;
using System.Linq;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class BeneficiamentoReader : BasicReader
    {
        public BeneficiamentoDTO ConsultaBeneficiamento(int idBeneficiamento)
        {
            var beneficiamento = QueryBeneficiamentos.Where(b => b.Id == idBeneficiamento).FirstOrDefault();
            if (beneficiamento == null)
                return null;

            var queryProdutos = from produto in QueryProdutos
                                where produto.IdBeneficiamento == idBeneficiamento
                                orderby produto.Id
                                select produto;

            // The list replaces whatever Produtos held, so an id with no products gets an empty
            // list rather than null.
            beneficiamento.Produtos = queryProdutos.ToList();

            return beneficiamento;
        }
    }
}
