/*
 * Provides two queries for processing records: the processing runs with the raw material's name,
 * and their output products with each product's stock-item name, linked through IdBeneficiamento.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class BeneficiamentoReader
    {
        IQueryable<BeneficiamentoDTO> QueryBeneficiamentos =>
            from b in Db.GetTable<BeneficiamentoEntity>()
            join item in Db.GetTable<ItemDeEstoqueEntity>() on b.IdMateriaPrima equals item.Id
            select new BeneficiamentoDTO
            {
                Id = b.Id, Data = b.Data, IdMateriaPrima = b.IdMateriaPrima, NomeDaMateriaPrima = item.Nome,
                IdLocalDeArmazenagemDaMateriaPrima = b.IdLocalDeArmazenagemDaMateriaPrima, NumeroDoLoteDeMateriaPrima = b.NumeroDoLoteDeMateriaPrima,
                QuantidadeDeMateriaPrima = b.QuantidadeDeMateriaPrima, TimeStamp = b.TimeStamp
            };

        /// <summary>
        /// Rendimento is read as stored, not computed from the product and raw-material quantities.
        /// The inner join to the stock item drops a product whose item row is missing.
        /// </summary>
        IQueryable<BeneficiamentoDTO.Produto> QueryProdutos =>
            from p in Db.GetTable<ProdutoDeBeneficiamentoEntity>()
            join item in Db.GetTable<ItemDeEstoqueEntity>() on p.IdItemDeEstoque equals item.Id
            select new BeneficiamentoDTO.Produto
            {
                Id = p.Id, IdBeneficiamento = p.IdBeneficiamento, IdItemDeEstoque = p.IdItemDeEstoque, NomeDoItemDeEstoque = item.Nome,
                IdLocalDeArmazenagem = p.IdLocalDeArmazenagem, NumeroDoLote = p.NumeroDoLote, Quantidade = p.Quantidade, Rendimento = p.Rendimento
            };
    }
}
