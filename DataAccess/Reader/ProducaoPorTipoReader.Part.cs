/*
 * Sums the net weight of harvest tickets per crop field and product for the report filter held in
 * the class's filtro field. Each ticket is joined to its crop field, stock item, agricultural
 * year, farm and plot, and optionally to a variety. The rows are then filtered and grouped, and
 * the method returns a materialized list sorted by farm name, plot code and product name.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class ProducaoPorTipoReader
    {
        /// <summary>O peso líquido entregue pelos romaneios de colheita de cada lavoura do ano agrícola (e safra, e fazenda, quando filtradas), somado por produto (tipo).</summary>
        private List<Producao> recuperaProducoes()
        {
            // Tickets with a null IdLavoura never match the join on the cast lavoura.Id, so they
            // are excluded. The item, year, farm and plot joins are inner. The variety join is a
            // left join, so fields without a variety still appear with NomeDaVariedade null.
            // IdAnoAgricola is always required, while an empty Safra or an IdFazenda of 0 means no
            // filter on that field.
            var producoes = from romaneio in Db.GetTable<Romaneio>()
                            join lavoura in Db.GetTable<Lavoura>() on romaneio.IdLavoura equals (int?)lavoura.Id
                            join item in Db.GetTable<ItemDeEstoqueEntity>() on romaneio.IdItemDeEstoque equals item.Id
                            join ano in Db.GetTable<AnoAgricolaEntity>() on lavoura.IdAnoAgricola equals ano.Id
                            join fazenda in Db.GetTable<Fazenda>() on lavoura.IdFazenda equals fazenda.Id
                            join talhao in Db.GetTable<Talhao>() on lavoura.IdTalhao equals (int?)talhao.Id
                            join variedade in Db.GetTable<VariedadeEntity>() on lavoura.IdVariedade equals (int?)variedade.Id into variedades
                            from variedade in variedades.DefaultIfEmpty()
                            where lavoura.IdAnoAgricola == filtro.IdAnoAgricola
                                  && (string.IsNullOrEmpty(filtro.Safra) || lavoura.Safra == filtro.Safra)
                                  && (filtro.IdFazenda == 0 || lavoura.IdFazenda == filtro.IdFazenda)
                            group romaneio by new
                            {
                                // The key carries names alongside ids, so they can be selected and
                                // sorted without further joins. Because IdLavoura is in the key,
                                // each group is one crop field and one product: two products from
                                // one field give two rows.
                                romaneio.IdItemDeEstoque, NomeDoItemDeEstoque = item.Nome, IdLavoura = lavoura.Id, lavoura.IdAnoAgricola, lavoura.IdFazenda, IdTalhao = talhao.Id,
                                lavoura.IdVariedade, ano.AnoFormatado, NomeDaFazenda = fazenda.Nome, CodigoDoTalhao = talhao.Codigo, NomeDoTalhao = talhao.Nome, NomeDaVariedade = variedade.Nome
                            } into g
                            orderby g.Key.NomeDaFazenda, g.Key.CodigoDoTalhao, g.Key.NomeDoItemDeEstoque
                            select new Producao
                            {
                                // QuantidadeProduzida sums PesoLiquidoFinalDestino over the
                                // group's tickets. For example, tickets of 12000 and 8500 for the
                                // same field and product give 20500.
                                IdItemDeEstoque = g.Key.IdItemDeEstoque, NomeDoItemDeEstoque = g.Key.NomeDoItemDeEstoque, IdLavoura = g.Key.IdLavoura, IdAnoAgricola = g.Key.IdAnoAgricola,
                                IdFazenda = g.Key.IdFazenda, IdTalhao = g.Key.IdTalhao, IdVariedade = g.Key.IdVariedade, AnoFormatado = g.Key.AnoFormatado, NomeDaFazenda = g.Key.NomeDaFazenda,
                                CodigoDoTalhao = g.Key.CodigoDoTalhao, NomeDoTalhao = g.Key.NomeDoTalhao, NomeDaVariedade = g.Key.NomeDaVariedade,
                                QuantidadeProduzida = g.Sum(r => r.PesoLiquidoFinalDestino)
                            };
            // ToList runs the query once, here, so filtro must be set before the call.
            return producoes.ToList();
        }
    }
}
