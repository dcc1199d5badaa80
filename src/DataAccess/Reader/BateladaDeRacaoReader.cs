/*
 * Loads one feed batch by id, with its ingredients and destinations, and stamps each ingredient
 * with its current stock balance at the storage location named by a system parameter. Batch and
 * ingredient rows come from joins to the stock item table, which supply the display names. Both
 * queries stay unexecuted until Consulta filters them by batch id.
 */
using System.Linq;
using DataTransfer.DTO;
using DataAccess.Entity;
using DataAccess.Context;
using Domain.interfaces;
using Domain.Estoques;

namespace DataAccess.Reader
{
    public partial class BateladaDeRacaoReader : BasicReader
    {

        /// <summary>
        /// Used only by Consulta, to read the system parameter and the current stock balances.
        /// </summary>
        private readonly IRepositorio repositorio = new Repositorio();

        /// <summary>
        /// This is an inner join, so a batch whose item id has no stock item row drops out.
        /// Ingredientes and Destinos are not set here; Consulta fills them.
        /// </summary>
        private IQueryable<BateladaDeRacaoDTO> QueryBateladas
        {
            get
            {
                var query = Db.GetTable<BateladaDeRacaoEntity>().Join(
                        Db.GetTable<ItemDeEstoqueEntity>(),
                        batelada => batelada.IdItemDeEstoque, itemDeEstoque => itemDeEstoque.Id,
                        (batelada, itemDeEstoque) => new BateladaDeRacaoDTO
                        {
                            DataDeProducao = batelada.DataDeProducao,
                            IdBatelada = batelada.Id,
                            IdItemDeEstoque = batelada.IdItemDeEstoque,
                            IsAvulsa = batelada.IsAvulsa,
                            NomeDoItemDeEstoque = itemDeEstoque.Nome,
                            NumeroDaBatelada = batelada.NumeroDaBatelada,
                            Observacoes = batelada.Observacoes,
                            QuantidadeAProduzir = batelada.QuantidadeAProduzir,
                            QuantidadeProduzida = batelada.QuantidadeProduzida,
                            TimeStamp = batelada.TimeStamp
                        });
                return query;
            }
        }

        /// <summary>
        /// Ingredient rows for all batches, named from the stock item matched on IdProduto.
        /// EstoqueAtual stays unset until Consulta assigns it.
        /// </summary>
        private IQueryable<BateladaDeRacaoDTO.Ingrediente> QueryIngredientes
        {
            get
            {
                var query = Db.GetTable<IngredienteDeBateladaEntity>().Join(
                        Db.GetTable<ItemDeEstoqueEntity>(),
                        ingrediente => ingrediente.IdProduto, itemDeEstoque => itemDeEstoque.Id,
                        (ingrediente, itemDeEstoque) => new BateladaDeRacaoDTO.Ingrediente
                        {
                            CustoMedio = ingrediente.CustoMedio,
                            IdBatelada = ingrediente.IdBatelada,
                            IdProduto = ingrediente.IdProduto,
                            NomeDoProduto = itemDeEstoque.Nome,
                            Quantidade = ingrediente.Quantidade,
                        });
                return query;
            }
        }

        /// <summary>
        /// Returns null when no batch has the id, without reading the parameter or the balances.
        /// The parameter check runs after both lists are loaded, so an unset parameter throws even
        /// for an existing batch.
        /// </summary>
        public BateladaDeRacaoDTO Consulta(int idBatelada)
        {
            var batelada = QueryBateladas.FirstOrDefault(i => i.IdBatelada == idBatelada);
            if (batelada != null)
            {
                batelada.Ingredientes = QueryIngredientes.Where(d => d.IdBatelada == idBatelada).ToList();
                batelada.Destinos = QueryDestinos.Where(d => d.IdBatelada == idBatelada).ToList();

                var idLocalDeArmazenagem = repositorio.ParametrosDeSistema.ValorDeParametroAsInt("RACOES_ID_LOCAL_DE_ARMAZENAGEM");
                if (idLocalDeArmazenagem == 0)
                    throw new System.Exception("Local de armazenagem de ração não parametrizado!");

                var idsProdutos = batelada.Ingredientes.Select(i => i.IdProduto).ToList();
                // ToDictionary throws if the balance list holds two entries with the same IdItem.
                var saldoDeEstoque = repositorio.SaldosDeEstoque.ListaSaldosAtuais(idLocalDeArmazenagem, idsProdutos).ToDictionary(s => s.IdItem);
                foreach (var ingrediente in batelada.Ingredientes)
                {
                    // A product with no balance at the location falls back to a newly built
                    // SaldoDeEstoqueBO. For example, if the ingredients use products 5 and 8 and
                    // only 5 has a balance, then 8 gets that default object's Quantidade.
                    var saldo = saldoDeEstoque.ContainsKey(ingrediente.IdProduto) ? saldoDeEstoque[ingrediente.IdProduto] : new SaldoDeEstoqueBO();
                    ingrediente.EstoqueAtual = saldo.Quantidade;
                }
            }
            return batelada;
        }
    }
}
