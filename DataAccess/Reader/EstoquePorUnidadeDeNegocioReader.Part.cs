/*
 * Builds a deferred stock summary grouped by business unit, stock group, storage place, item and
 * lot. The companies, places and units come from the filter, limited by the permission lists. Each
 * movement up to the period's end counts either before the period, where it adds to the opening
 * balance, or inside it, as an entry or an exit.
 */
using System.Linq;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class EstoquePorUnidadeDeNegocioReader
    {
        /// <summary>
        /// The stock of each item and lot in each permitted storage place of the filter's companies and business units: quantity and
        /// value before the period, entries and exits in it (the final figures follow from these).
        /// </summary>
        private IQueryable<Movimento> recuperaMovimentos()
        {
            // An empty company filter means all permitted companies. Otherwise the filter is
            // intersected with the permitted ones, so it can only narrow access, and an empty
            // intersection yields no rows.
            var idsEmpresas = filtro.IdsEmpresas.Any() ? filtro.IdsEmpresas.Intersect(IdsEmpresasPermitidas).ToList() : IdsEmpresasPermitidas;
            var idsLocais = IdsLocaisPermitidos;
            var idsUnidades = filtro.IdsUnidadesDeNegocio;
            // With no units selected, storage places without a business unit are included too.
            // Once units are selected, those places drop out.
            bool todasAsUnidades = !idsUnidades.Any();
            var dataInicial = filtro.DataInicial;
            var dataFinal = filtro.DataFinal;

            // Movements after DataFinal are never read. Any nature other than "ENTRADA" counts as
            // an exit. Example: before the period, entry 10 and exit 4, then entry 5 inside it,
            // give QuantidadeInicial 6, QuantidadeEntradas 5 and QuantidadeSaidas 0.
            return from m in Db.GetTable<MovimentoDeEstoque>()
                   join l in Db.GetTable<LocalDeArmazenagemEntity>() on m.IdLocal equals l.Id
                   join i in Db.GetTable<ItemDeEstoqueEntity>() on m.IdItem equals i.Id
                   where m.DataReferencia <= dataFinal && idsEmpresas.Contains(l.IdEmpresa) && idsLocais.Contains(l.Id)
                         && (todasAsUnidades || (l.IdUnidadeDeNegocio != null && idsUnidades.Contains(l.IdUnidadeDeNegocio.Value)))
                   group new { m, anterior = m.DataReferencia < dataInicial, entrada = m.Natureza == "ENTRADA" }
                       by new { IdUnidade = l.IdUnidadeDeNegocio ?? 0, i.IdGrupo, l.Id, IdItem = i.Id, m.NumeroDoLote } into g
                   select new Movimento
                   {
                       // Places without a business unit are grouped under unit 0.
                       IdUnidadeDeNegocio = g.Key.IdUnidade,
                       IdGrupoDeEstoque = g.Key.IdGrupo,
                       IdLocalDeArmazenagem = g.Key.Id,
                       IdItemDeEstoque = g.Key.IdItem,
                       NumeroDoLote = g.Key.NumeroDoLote,
                       QuantidadeInicial = g.Sum(x => x.anterior ? (x.entrada ? x.m.Quantidade : -x.m.Quantidade) : 0),
                       QuantidadeEntradas = g.Sum(x => !x.anterior && x.entrada ? x.m.Quantidade : 0),
                       QuantidadeSaidas = g.Sum(x => !x.anterior && !x.entrada ? x.m.Quantidade : 0),
                       ValorInicial = g.Sum(x => x.anterior ? (x.entrada ? x.m.Valor : -x.m.Valor) : 0),
                       ValorEntradas = g.Sum(x => !x.anterior && x.entrada ? x.m.Valor : 0),
                       ValorSaidas = g.Sum(x => !x.anterior && !x.entrada ? x.m.Valor : 0)
                   };
        }
    }
}
