/*
 * Builds the batch list for one production date. Batches are inner-joined to their stock item to
 * get its name, filtered by date and ordered by batch number. Each batch then gets the
 * destinations with its id from a second query filtered by the same date. The one held DTO is
 * filled and normalised before it is returned.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using DataAccess.Query;

namespace DataAccess.Reader
{
    public partial class BateladasDeRacaoReader: BasicReader
    {
        /// <summary>
        /// One DTO per reader instance: each Lista call overwrites its Itens and returns this same
        /// object, so an earlier result changes when Lista is called again.
        /// </summary>
        private readonly BateladasDeRacaoDTO bateladas = new BateladasDeRacaoDTO();

        private IQueryable<BateladasDeRacaoDTO.Item> QueryItens
        {
            get
            {
                // Because this is an inner join, a batch whose IdItemDeEstoque has no matching
                // stock item is left out.
                var queryItens = 
                    from batelada in Db.GetTable<BateladaDeRacaoEntity>()
                    join itemDeEstoque in Db.GetTable<ItemDeEstoqueEntity>() on batelada.IdItemDeEstoque equals itemDeEstoque.Id
                    select new BateladasDeRacaoDTO.Item
                               {
                                   DataDeProducao = batelada.DataDeProducao,
                                   IdBatelada = batelada.Id,
                                   IdItemDeEstoque = batelada.IdItemDeEstoque,
                                   NomeDoItemDeEstoque = itemDeEstoque.Nome,
                                   NumeroDaBatelada = batelada.NumeroDaBatelada,
                                   QuantidadeAProduzir = batelada.QuantidadeAProduzir,
                                   QuantidadeProduzida = batelada.QuantidadeProduzida,
                                   Observacoes = batelada.Observacoes
                               };
                return queryItens;
            }
        }

        public BateladasDeRacaoDTO Lista(DateTime dataDeProducao)
        {
            // Null dates are excluded before .Value is read, and the date must equal
            // dataDeProducao exactly, time part included.
            var itens = QueryItens.Where(item => item.DataDeProducao != null && item.DataDeProducao.Value == dataDeProducao).OrderBy(item => item.NumeroDaBatelada);
            var queryDestinos = QueryDestinos.Where(destino => destino.DataDeProducao != null && destino.DataDeProducao.Value == dataDeProducao);

            bateladas.Itens = itens.ToList();
            // Must run after Itens is set, because it walks those items to attach their
            // destinations.
            carregaDestinos(queryDestinos);
            bateladas.Normaliza();

            return bateladas;
        }

        private void carregaDestinos(IQueryable<BateladasDeRacaoDTO.Destino> queryDestinos)
        {
            var destinosDaBatelada = queryDestinos.ToLookup(d => d.IdBatelada);

            foreach (var item in bateladas.Itens)
            {
                // A lookup returns an empty sequence for a missing key, so a batch with no
                // destinations gets an empty list rather than null.
                item.Destinos = destinosDaBatelada[item.IdBatelada].ToList();
            }

        }
    }
}
