/*
 * Builds the feed production plan for one date: that date's batches, ordered by batch number, each
 * with its destinations. All destinations for the date come from one query and are grouped by
 * batch id, so there is no separate query per batch.
 */
using System.Linq;
using DataTransfer.DTO;
using DataAccess.Entity;
using System;

namespace DataAccess.Reader
{
    public partial class PlanoDeProducaoDeRacoesReader : BasicReader
    {

        /// <summary>
        /// Inner join to the stock item table for the item name; a batch whose item id has no stock
        /// item row is dropped.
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
        /// DataDeProducao is matched by exact equality, so any time part in the argument must equal
        /// the stored value. IdsBateladasExcluidas always starts empty here.
        /// </summary>
        public PlanoDeProducaoDeRacoesDTO Consulta(DateTime dataDeProducao)
        {
            var plano = new PlanoDeProducaoDeRacoesDTO
            {
                IdsBateladasExcluidas = new System.Collections.Generic.List<int>(),
                Bateladas = QueryBateladas
                    .Where(i => i.DataDeProducao == dataDeProducao)
                    .OrderBy(b => b.NumeroDaBatelada)
                    .ToList()
            };

            var destinos = QueryDestinos.Where(d => d.DataDeProducao == dataDeProducao)
                .ToLookup(b => b.IdBatelada);

            foreach (var batelada in plano.Bateladas)
            {
                // A lookup returns an empty sequence for a missing key, so a batch with no
                // destinations gets an empty list, not null.
                batelada.Destinos = destinos[batelada.IdBatelada].ToList();
            }

            return plano;
        }
    }
}
