/*
 * Holds the rows of a detailed farm-operations report: each Item is one record of an operation
 * with its machine, implements, operator, hour-meter readings, farm, crop and year, plus the plot
 * it was recorded on and the plots listed on its order. Normaliza turns whatever was filled into
 * display order and replaces null lists with empty ones, so readers of Itens and LavourasDaOrdem
 * can walk them without null checks.
 */
using System.Linq;

namespace DataTransfer.DTO
{
    public class RelatorioDetalhadoDeOperacoesAgricolasDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.RelatorioDetalhadoDeOperacoesAgricolasDTO.Item> Itens { get; set; }

        /// <summary>Deixa o relatório pronto para exibir: listas nunca nulas, lavouras de cada ordem na sequência e itens por data e ordem.</summary>
        public void Normaliza()
        {
            // OrderBy puts items with a null DataDaRealizacao before any dated one. Ties on the
            // same date fall back to IdOrdem, so two records on one day with orders 7 and 3 come
            // out as 3 then 7. ToList builds a new list, so any reference kept to the old Itens
            // list keeps the old order.
            Itens = (Itens ?? new System.Collections.Generic.List<Item>()).OrderBy(i => i.DataDaRealizacao).ThenBy(i => i.IdOrdem).ToList();
            // Runs after the reassignment above, so it walks the already sorted list.
            foreach (var item in Itens)
                item.LavourasDaOrdem = (item.LavourasDaOrdem ?? new System.Collections.Generic.List<LavouraDeOrdem>()).OrderBy(l => l.Sequencia).ToList();
        }

        public class Item
        {
            public decimal AreaRealizada { get; set; }
            public string CodigoDeFrotaDaMaquina { get; set; }
            public System.DateTime? DataDaRealizacao { get; set; }
            public string DescricaoDaMaquina { get; set; }
            public string DescricaoDoImplemento1 { get; set; }
            public string DescricaoDoImplemento2 { get; set; }
            public decimal HorasTrabalhadas { get; set; }
            /// <summary>
            /// Both readings are nullable, and nothing here derives HorasTrabalhadas from them; the
            /// hours arrive as a value of their own.
            /// </summary>
            public decimal? HorimetroFinal { get; set; }
            public decimal? HorimetroInicial { get; set; }
            public int IdAnoAgricola { get; set; }
            public int IdCultura { get; set; }
            public int IdFazenda { get; set; }
            public int? IdFornecedor { get; set; }
            public int? IdImplemento1 { get; set; }
            public int? IdImplemento2 { get; set; }
            public int? IdLavouraDoApontamento { get; set; }
            public int? IdMaquina { get; set; }
            public int IdOperacaoAgricola { get; set; }
            public int? IdOperador { get; set; }
            public int IdOrdem { get; set; }
            /// <summary>
            /// Normaliza does not touch this reference, so whatever the filler leaves here, null
            /// included, reaches the report as is.
            /// </summary>
            public DataTransfer.DTO.RelatorioDetalhadoDeOperacoesAgricolasDTO.Lavoura LavouraDoApontamento { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.RelatorioDetalhadoDeOperacoesAgricolasDTO.LavouraDeOrdem> LavourasDaOrdem { get; set; }
            public string NomeDaCultura { get; set; }
            public string NomeDaFazenda { get; set; }
            public string NomeDaOperacao { get; set; }
            public string NomeDoAnoAgricola { get; set; }
            public string NomeDoFornecedor { get; set; }
            public string NomeDoOperador { get; set; }
            public string Safra { get; set; }
            public string Situacao { get; set; }
        }

        public class Lavoura
        {
            public decimal AreaDePlantio { get; set; }
            public string CodigoDoTalhao { get; set; }
            public int Id { get; set; }
            public int IdTalhao { get; set; }
            public int? IdVariedade { get; set; }
            public DataTransfer.DTO.RelatorioDetalhadoDeOperacoesAgricolasDTO.Variedade Variedade { get; set; }
        }

        /// <summary>
        /// Sequencia is the key Normaliza uses to sort each item's LavourasDaOrdem.
        /// </summary>
        public class LavouraDeOrdem
        {
            public decimal Area { get; set; }
            public int IdLavoura { get; set; }
            public int IdOrdem { get; set; }
            public int Sequencia { get; set; }
        }

        public class Variedade
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }
    }
}
