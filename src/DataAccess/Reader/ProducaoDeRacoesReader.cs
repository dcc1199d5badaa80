/*
 * Totals batch production per stock item over a date window: batches whose production date falls
 * in the range are grouped by stock item id, giving one DTO per item with its summed quantity and
 * batch count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public class ProducaoDeRacoesReader : BasicReader
    {
        public List<ProducaoDeRacaoDTO> ListaProducao(DateTime dataInicial, DateTime dataFinal)
        {
            // Both date bounds are inclusive and compare full date-time values; a stock item with
            // no batch in range gets no DTO at all.
            var producao =
                   from batelada in Db.GetTable<BateladaDeRacaoEntity>()
                       where
                           batelada.DataDeProducao >= dataInicial && batelada.DataDeProducao <= dataFinal
                       group batelada by batelada.IdItemDeEstoque
                       into grupo
                       select new ProducaoDeRacaoDTO
                       {
                           IdItemDeEstoque = grupo.Key,
                           QuantidadeProduzida = grupo.Sum(b => b.QuantidadeProduzida),
                           NumeroDeBateladas = grupo.Count()
                       };

            return producao.ToList();

        }
    }
}
