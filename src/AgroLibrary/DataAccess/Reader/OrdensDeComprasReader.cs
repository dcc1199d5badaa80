/*
 * Returns the purchase orders in a date range. Each order gets its distinct fleet codes and linked
 * requisition numbers, both read by a separate destination query and joined into strings.
 * Normaliza is then called on the whole result.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.enums;
using Infra.TypeExtension;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using static DataTransfer.DTO.OrdensDeComprasDTO;

namespace DataAccess.Reader
{
    public partial class OrdensDeComprasReader : BasicReader
    {
        public OrdensDeComprasDTO ListaOrdens(DateTime dataInicial, DateTime dataFinal)
        {
            var ordens = recuperaOrdens(dataInicial, dataFinal);
            var resultado = new OrdensDeComprasDTO
            {
                Ordens = ordens.ToList()
            };
            var queryDestinacoes = recuperaDestinacoes(dataInicial, dataFinal);
            carregaDestinacoes(queryDestinacoes, resultado);
            // Runs after destinations are filled, so it sees the complete data.
            resultado.Normaliza();
            return resultado;
        }

        private void carregaDestinacoes(IEnumerable<Destinacao> queryDestinacoes, OrdensDeComprasDTO ordens)
        {
            // A lookup returns an empty sequence for an id with no destinations, so those orders
            // get the string built from an empty list.
            var destinacoes = queryDestinacoes.ToLookup(i => i.IdOrdem);
            foreach (var item in ordens.Ordens)
            {
                var destinacoesDaOrdem = destinacoes[item.Id];
                // Blank fleet codes are dropped and duplicates removed before joining.
                var codigosDeFrota = destinacoesDaOrdem.Where(d => !string.IsNullOrEmpty(d.CodigoDeFrota)).Select(d => d.CodigoDeFrota).Distinct().ToList();
                item.Destinacao = codigosDeFrota.ToSeparatedString();
                // Destinations without a requisition are skipped; ids are converted to strings and
                // deduplicated.
                var numeroDasRequisicoes = destinacoesDaOrdem.Where(d => d.IdRequisicao.HasValue).Select(d => d.IdRequisicao.Value.ToString()).Distinct().ToList();
                item.NumerosDasRequisicoesVinculadas = numeroDasRequisicoes.ToSeparatedString();
            }
        }

        /// <summary>
        /// One destination row of an order; the fleet code and the requisition are both optional.
        /// </summary>
        class Destinacao
        {
            public int IdOrdem { get; set; }
            public string CodigoDeFrota { get; set; }
            public int? IdRequisicao { get; set; }
        }
    }
}
