/*
 * Computes stock balances per location, item and lot up to a given date by summing database
 * movements, then returns the requested triples' balances in input order.
 */
using System;
using Domain.interfaces;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using Domain;
using System.Linq;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Data.SqlTypes;
using Domain.entity;
using DataTransfer.DTO.Filter;
using DataTransfer.DTO;
using Infra;
using System.Linq.Expressions;
using Domain.Estoques;

namespace DataAccess.Repository
{
    public partial class SaldoDeEstoqueRepository: RepositoryBase, ISaldoDeEstoqueRepository
    {

        public List<SaldoDeEstoqueBO> ListaSaldos(List<LocalItemLoteDTO> locaisItensLotes, DateTime data)
        {
            // Locations and items are filtered separately, so the query may return unrequested
            // combinations; the lookup below discards them.
            var idsLocais = locaisItensLotes.Select(l => l.IdLocal).Distinct().ToList();
            var idsItens = locaisItensLotes.Select(l => l.IdItem).Distinct().ToList();

            var query = Db.GetTable<MovimentoDeEstoque>()
                .Where(m => idsLocais.Contains(m.IdLocal) && idsItens.Contains(m.IdItem) && m.DataReferencia <= data)
                .GroupBy(m => new { m.IdLocal, m.IdItem, m.NumeroDoLote })
                .Select(g => new SaldoDeEstoqueBO
                {
                    IdLocal = g.Key.IdLocal,
                    IdItem = g.Key.IdItem,
                    NumeroDoLote = g.Key.NumeroDoLote,
                    DataReferencia = g.Max(m => m.DataReferencia.Value),
                    Quantidade = g.Sum(m => m.Natureza == "ENTRADA" ? m.Quantidade : -m.Quantidade),
                    Valor = g.Sum(m => m.Natureza == "ENTRADA" ? m.Valor : -m.Valor),
                });

            // Keys are unique because they match the grouping key, and anonymous types compare by
            // value, so lookups work.
            var dictSaldos = query.ToDictionary(s => new { s.IdLocal, s.IdItem, s.NumeroDoLote });
            var saldosResultado = new List<SaldoDeEstoqueBO>();

            // Triples without movements up to the date are skipped; a triple listed twice yields
            // its balance twice.
            foreach (var i in locaisItensLotes.Where(q => dictSaldos.ContainsKey(new { q.IdLocal, q.IdItem, q.NumeroDoLote })))
            {
                SaldoDeEstoqueBO resultItem = dictSaldos[new { i.IdLocal, i.IdItem, i.NumeroDoLote }];
                saldosResultado.Add(resultItem);
            }

            return saldosResultado;
        }
     }
}
