/*
 * Reads the grain-sale balance-to-deliver view and returns its rows sorted by crop, then business
 * unit, then company name.
 */
using System.Collections.Generic;
using System.Linq;

using DataAccess.Context;
using DataAccess.DBView;


namespace DataAccess.Reader
{
    public class SaldoAEntregarVendaDeGraosReader
    {
        public List<SaldoAEntregarVendaDeGraosDBView> Lista()
        {
            var db = WorkingUnit.GetDb();
            // The join to Empresas acts as a filter, dropping view rows whose IdEmpresa has no
            // matching company; the projection then keeps only the view row.
            return (from saldo
                        in db.GetTable<SaldoAEntregarVendaDeGraosDBView>()
                        join empresa in db.Empresas on saldo.IdEmpresa equals empresa.Id
                        orderby saldo.NomeDaCultura, saldo.NomeDaUnidadeDeNegocio, saldo.NomeDaEmpresa
                        select new { saldo, empresa })
                        .Select(h => h.saldo)
                        .ToList();

        }
    }
}
