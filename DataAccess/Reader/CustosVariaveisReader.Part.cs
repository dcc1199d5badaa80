using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class CustosVariaveisReader
    {
        /// <summary>One column per item of the account: the active items of the stock groups that compose it in the budget and those the version
        /// already holds costs of, by name, each priced at the input price of the filter's year and crop (zero when none).</summary>
        void carregaCabecalhosDasColunas()
        {
            var idConta = contaContabil.Id;
            var idVersao = custosVariaveis.IdVersao;
            var doGrupo = from item in Db.GetTable<ItemDeEstoqueEntity>()
                          join grupo in Db.GetTable<GrupoDeEstoqueEntity>() on item.IdGrupo equals grupo.Id
                          where grupo.IdContaOrcamento == idConta && item.Ativo
                          select item.Id;
            var comCusto = Db.GetTable<CustoVariavelDeLavouraEntity>().Where(c => c.IdVersao == idVersao && c.IdContaContabil == idConta && c.IdItemDeEstoque != null)
                .Select(c => c.IdItemDeEstoque.Value);
            var ids = doGrupo.ToList().Union(comCusto.ToList()).ToList();
            var precos = Db.GetTable<PrecoDeInsumoEntity>().Where(p => p.IdAnoAgricola == filtro.IdAnoAgricola && p.Safra == filtro.Safra && ids.Contains(p.IdItemDeEstoque))
                .Select(p => new { p.IdItemDeEstoque, p.PrecoUnitario }).ToList().GroupBy(p => p.IdItemDeEstoque).ToDictionary(g => g.Key, g => g.First().PrecoUnitario);

            custosVariaveis.Colunas = Db.GetTable<ItemDeEstoqueEntity>().Where(i => ids.Contains(i.Id)).Select(i => new { i.Id, i.Nome }).ToList()
                .OrderBy(i => i.Nome)
                .Select((i, index) => new CustosVariaveisDTO.ColunaDTO
                {
                    Index = index, IdItemDeEstoque = i.Id, NomeDoItemDeEstoque = i.Nome, Preco = precos.TryGetValue(i.Id, out var preco) ? preco : 0
                }).ToList();
        }
    }
}
