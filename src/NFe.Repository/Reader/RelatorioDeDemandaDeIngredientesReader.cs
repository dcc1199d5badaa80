/*
 * Returns rows from the ingredient-of-order view whose order emission date falls between the two
 * dates, inclusive. The dates are compared by calendar day only, so times are ignored. Results are
 * sorted by emission date, then ingredient name, then order number.
 */
using DataAccess.Context;
using Domain.view;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public class RelatorioDeDemandaDeIngredientesReader
    {
        public IEnumerable<ViewIngredienteDePedido> MontaRelatorio(DateTime dataInicial, DateTime dataFinal)
        {
            var pedidos = WorkingUnit.GetDb()
                .GetTable<ViewIngredienteDePedido>()
                .Where(ingrediente => ingrediente.DataDeEmissaoDoPedido.Date >= dataInicial.Date && ingrediente.DataDeEmissaoDoPedido.Date <= dataFinal.Date)
                .OrderBy(ingrediente => ingrediente.DataDeEmissaoDoPedido)
                .ThenBy(ingrediente => ingrediente.NomeDoIngrediente)
                .ThenBy(ingrediente => ingrediente.NumeroDoPedido);

            // AsEnumerable keeps the query deferred, so it runs only when the caller enumerates
            // the result.
            return pedidos.AsEnumerable();
        }
    }
}
