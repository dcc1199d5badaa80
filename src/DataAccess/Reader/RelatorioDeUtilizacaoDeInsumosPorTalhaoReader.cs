/*
 * Fetches rows of a per-plot input-usage view for one agricultural year and harvest, keeps only
 * rows with a nonzero used quantity or value, and orders them by farm name then plot code. Each
 * returned row then gets six derived averages, planned and actual, computed in memory before the
 * list is returned.
 */
using Domain.entity;
using Domain.view;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;

namespace DataAccess.Reader
{
  public class RelatorioDeUtilizacaoDeInsumosPorTalhaoReader : BasicReader
  {
    public List<ViewInsumoUtilizadoPorLavoura> Consulta(int idAnoAgricola, string safra)
    {
      var lista = new List<ViewInsumoUtilizadoPorLavoura>();

      // Being an inner join, any view row whose farm id matches no farm is dropped from the
      // result.
      var result = from insumo in Db.GetTable<ViewInsumoUtilizadoPorLavoura>()
                   join fazenda in Db.Fazendas on insumo.IdFazenda equals fazenda.Id  // Faz a junção entre ViewInsumoUtilizadoPorLavoura e Fazenda
                   where
                   insumo.IdAnoAgricola == idAnoAgricola
                   && insumo.Safra == safra
                   && (insumo.QuantidadeUtilizada != 0 || insumo.ValorUtilizado != 0)
                   orderby insumo.NomeDaFazenda, insumo.CodigoDoTalhao
                   select insumo;

      foreach (var insumo in result.ToList())
      {
        // Each ratio falls back to zero when its divisor is not positive; e.g. value 1500 over
        // quantity 300 gives unit cost 5.00, and quantity 300 over area 120 gives dose 2.5000.
        insumo.CustoUnitarioMedioPlanejado = insumo.QuantidadePlanejada > 0 ? Math.Round(insumo.ValorPlanejado / insumo.QuantidadePlanejada, 2) : 0;
        insumo.DoseMediaPlanejada = insumo.Area > 0 ? Math.Round(insumo.QuantidadePlanejada / insumo.Area, 4) : 0;
        insumo.CustoMedioPorUnidadeDeAreaPlanejado = insumo.Area > 0 ? Math.Round(insumo.ValorPlanejado / insumo.Area, 4) : 0;

        insumo.CustoUnitarioMedio = insumo.QuantidadeUtilizada > 0 ? Math.Round(insumo.ValorUtilizado / insumo.QuantidadeUtilizada, 2) : 0;
        insumo.DoseMedia = insumo.Area > 0 ? Math.Round(insumo.QuantidadeUtilizada / insumo.Area, 4) : 0;
        insumo.CustoMedioPorUnidadeDeArea = insumo.Area > 0 ? Math.Round(insumo.ValorUtilizado / insumo.Area, 4) : 0;

        lista.Add(insumo);
      }

      return lista;
    }
  }
}
