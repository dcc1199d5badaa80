/*
 * Loads one fabricação by id together with its raw materials. If the id is not found it returns
 * null without querying materials. Otherwise the materials whose IdFabricacao matches are attached
 * to the result, ordered by Id.
 */
using System.Data.Linq;
using System.Linq;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class FabricacaoReader : BasicReader
    {
        public FabricacaoDTO ConsultaFabricacao(int idFabricacao)
        {
            var fabricacao = QueryFabricacoes.Where(b => b.Id == idFabricacao).FirstOrDefault();
            if (fabricacao == null)
                return null;

            var queryMateriasPrimas = from materiaPrima in QueryMateriasPrimas
                                      where materiaPrima.IdFabricacao == idFabricacao
                                      orderby materiaPrima.Id
                                      select materiaPrima;

            // The list replaces whatever MateriasPrimas held, so an id with no materials gets an
            // empty list rather than null.
            fabricacao.MateriasPrimas = queryMateriasPrimas.ToList();

            return fabricacao;
        }
    }
}
