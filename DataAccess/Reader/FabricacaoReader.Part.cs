/*
 * Provides two deferred queries: manufacturings with their product's name, and raw materials with
 * their item's name. The caller relates them through IdFabricacao. Both queries inner-join the
 * stock item table, so rows whose item is missing drop out.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class FabricacaoReader
    {
        private IQueryable<FabricacaoDTO> QueryFabricacoes =>
            from fabricacao in Db.GetTable<FabricacaoEntity>()
            join produto in Db.GetTable<ItemDeEstoqueEntity>() on fabricacao.IdProduto equals produto.Id
            select new FabricacaoDTO
            {
                // The storage place, lot and quantity fields describe the produced output, not
                // what was consumed.
                Id = fabricacao.Id,
                Data = fabricacao.Data,
                IdProduto = fabricacao.IdProduto,
                NomeDoProduto = produto.Nome,
                IdLocalDeArmazenagemDoProduto = fabricacao.IdLocalDeArmazenagemDoProduto,
                NumeroDoLoteDoProduto = fabricacao.NumeroDoLoteDoProduto,
                QuantidadeDeProduto = fabricacao.QuantidadeDeProduto,
                NumeroProducao = fabricacao.NumeroProducao
            };

        private IQueryable<FabricacaoDTO.MateriaPrima> QueryMateriasPrimas =>
            from materiaPrima in Db.GetTable<MateriaPrimaDeFabricacaoEntity>()
            join item in Db.GetTable<ItemDeEstoqueEntity>() on materiaPrima.IdItemDeEstoque equals item.Id
            select new FabricacaoDTO.MateriaPrima
            {
                // IdFabricacao is the only link back to the manufacturing row; this query does not
                // join it.
                Id = materiaPrima.Id,
                IdFabricacao = materiaPrima.IdFabricacao,
                IdItemDeEstoque = materiaPrima.IdItemDeEstoque,
                NomeDoItem = item.Nome,
                IdLocalDeArmazenagem = materiaPrima.IdLocalDeArmazenagem,
                NumeroDoLote = materiaPrima.NumeroDoLote,
                Quantidade = materiaPrima.Quantidade
            };
    }
}
