/*
 * Builds a production-by-type report: each distinct stock item found in the productions from
 * recuperaProducoes becomes a numbered column in Tipos, and each distinct Lavoura becomes a row in
 * Itens. Each row holds a quantity array indexed by those column numbers. Consulta stores the
 * filter and then runs the loaders in a fixed order, because carregaItens sizes its arrays and
 * finds its columns from the Tipos that carregaTipos has just filled. The report object is a field
 * and is created once per reader instance.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ProducaoPorTipoReader : BasicReader
    {
        private readonly ProducaoPorTipoDTO relatorio = new ProducaoPorTipoDTO
        {
            Tipos = new List<ProducaoPorTipoDTO.Tipo>(),
            Itens = new List<ProducaoPorTipoDTO.Item>()
        };

        /// <summary>
        /// Kept in a field so that recuperaProducoes can read it without it being passed as an
        /// argument.
        /// </summary>
        private FiltroDeProducaoPorTipoDTO filtro;

        public ProducaoPorTipoDTO Consulta(FiltroDeProducaoPorTipoDTO filtro)
        {
            this.filtro = filtro;
            var producoes = recuperaProducoes();
            carregaTipos(producoes);
            carregaItens(producoes);

            return relatorio;
        }

        /// <summary>
        /// Numbers the columns in the order the lookup yields them, which is the order in which
        /// each stock item first appears. For example, rows for items 7, 9 and 7 give item 7
        /// Sequencia 0 and item 9 Sequencia 1.
        /// </summary>
        private void carregaTipos(IEnumerable<Producao> producoes)
        {
            var sequencia = 0;
            var tipos = producoes.ToLookup(p => p.IdItemDeEstoque);
            foreach (var p in tipos)
            {
                var tipo = new ProducaoPorTipoDTO.Tipo
                {
                    IdItemDeEstoque = p.Key,
                    NomeDoItemDeEstoque = p.First().NomeDoItemDeEstoque,
                    Sequencia = sequencia++
                };
                relatorio.Tipos.Add(tipo);
            }
        }

        /// <summary>
        /// Builds one row per IdLavoura. The descriptive fields are copied from that Lavoura's
        /// first production, and each quantity goes into the array slot given by its type's
        /// Sequencia. Slots for types the Lavoura did not produce stay 0.
        /// </summary>
        private void carregaItens(IEnumerable<Producao> producoes)
        {
            var itens = producoes.ToLookup(p => p.IdLavoura);
            var tipos = relatorio.Tipos.ToDictionary(t => t.IdItemDeEstoque);
            foreach (var g in itens)
            {
                var p = g.First();
                var item = new ProducaoPorTipoDTO.Item
                {
                    AnoFormatado = p.AnoFormatado,
                    CodigoDoTalhao = p.CodigoDoTalhao,
                    IdAnoAgricola = p.IdAnoAgricola,
                    IdFazenda = p.IdFazenda,
                    IdLavoura = p.IdLavoura,
                    IdTalhao = p.IdTalhao,
                    IdVariedade = p.IdVariedade,
                    NomeDaFazenda = p.NomeDaFazenda,
                    NomeDaVariedade = p.NomeDaVariedade,
                    NomeDoTalhao = p.NomeDoTalhao,
                    Producoes = new int[relatorio.Tipos.Count]
                };
                relatorio.Itens.Add(item);
                foreach (var q in g)
                {
                    // Skips a production whose stock item has no column. If two productions of one
                    // Lavoura share a stock item, the later one overwrites the earlier one rather
                    // than adding to it.
                    if (!tipos.ContainsKey(q.IdItemDeEstoque))
                        continue;
                    var tipo = tipos[q.IdItemDeEstoque];
                    item.Producoes[tipo.Sequencia] = q.QuantidadeProduzida;
                }
            }
        }

        private class Producao
        {
            public int IdItemDeEstoque { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            public int IdLavoura { get; set; }
            public int IdAnoAgricola { get; set; }
            public int IdFazenda { get; set; }
            public int IdTalhao { get; set; }
            public int? IdVariedade { get; set; }
            public string AnoFormatado { get; set; }
            public string NomeDaFazenda { get; set; }
            public string CodigoDoTalhao { get; set; }
            public string NomeDoTalhao { get; set; }
            public string NomeDaVariedade { get; set; }
            public int QuantidadeProduzida { get; set; }
        }
    }
}
