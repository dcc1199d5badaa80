/*
 * Reads purchase orders in two ways: by a set of ids in ascending Id order, or by currency,
 * keeping only orders that still have quantity left to receive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.entity;
using DataAccess.Context;
using DataAccess.Entity;
using DataAccess.DBView;

namespace DataAccess.DAO
{
    public class OrdemDeCompraDAO : GenericDAO<OrdemDeCompraEntity>
    {
        public List<OrdemDeCompraEntity> Lista(IEnumerable<int> idsOrdens)
        {
            var db = WorkingUnit.GetDb();

            // Contains on idsOrdens becomes a list test in the query, so an empty set yields an
            // empty list.
            var queryOrdens = from ordem in db.OrdensDeCompra
                              where idsOrdens.Contains(ordem.Id)
                              orderby ordem.Id
                              select ordem;

            return queryOrdens.ToList();
        }

        public List<OrdemDeCompraEntity> ListaOrdensEmMoedaEstrangeiraComSaldoAReceber(Int32 idMoeda)
        {
            var db = WorkingUnit.GetDb();

            // An order still has a balance when any of its view rows has received less than it
            // ordered; with rows 10 of 10 and 3 of 5, the order qualifies through the second row.
            var queryOrdensComSaldo = from saldo in db.GetTable<SaldoDeOrdemDeCompraDBView>()
                                  where saldo.QuantidadeRecebida < saldo.QuantidadeOrdem
                                  select saldo.IdOrdem;
            
            // Distinct collapses orders that have several open rows, so the join returns each
            // matching order once.
            var ordensComSaldo = queryOrdensComSaldo.Distinct().AsQueryable();

            var query = from ordem in db.OrdensDeCompra
                        join ordemComSaldo in ordensComSaldo on ordem.Id equals ordemComSaldo
                        where ordem.IdMoeda == idMoeda
                        select ordem;

            return query.ToList();
        }
    }
}
