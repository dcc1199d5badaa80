/*
 * Carries a service-order follow-up report: the order rows plus the area unit they are measured
 * in. Ordem serves both for real orders and for summary rows, which IsSummary and IsGroupSummary
 * flag. Normaliza fills gaps in place and should run before the rows are read, since it is what
 * guarantees a non-null list and a named unit.
 */
namespace DataTransfer.DTO
{
    public class AcompanhamentoDeOrdensDeServicosDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.AcompanhamentoDeOrdensDeServicosDTO.Ordem> Ordens { get; set; }
        public string UnidadeDeArea { get; set; }

        /// <summary>Each order shows its situation under its number; an area unit is always named.</summary>
        public void Normaliza()
        {
            // A null list becomes empty, so the loop below and any caller can iterate without a
            // null check.
            Ordens = Ordens ?? new System.Collections.Generic.List<Ordem>();
            // Null or empty both become "ha"; any other text, even blanks, is kept as given.
            UnidadeDeArea = string.IsNullOrEmpty(UnidadeDeArea) ? "ha" : UnidadeDeArea;
            // Summary and group-summary rows are left untouched. For any other row, an existing
            // description is kept and only a null one takes the raw Situacao; for example,
            // Situacao "A" with no description ends with "A" in both.
            foreach (var o in Ordens)
                if (!o.IsSummary && !o.IsGroupSummary) o.DescricaoDaSituacao = o.DescricaoDaSituacao ?? o.Situacao;
        }

        /// <summary>
        /// One report row. When IsSummary or IsGroupSummary is set, the row totals others, and
        /// Normaliza does not fill its description.
        /// </summary>
        public class Ordem
        {
            public decimal AreaTotal { get; set; }
            public string Condicao { get; set; }
            public string DescricaoDaSituacao { get; set; }
            /// <summary>
            /// Display state carried with the row; nothing here reads it.
            /// </summary>
            public bool IsCollapsed { get; set; }
            public bool IsGroupSummary { get; set; }
            public bool IsSummary { get; set; }
            public int QuantidadeDeLavouras { get; set; }
            public string Situacao { get; set; }
            public int Id { get; set; }
            public string Numero { get; set; }
            public int IdAnoAgricola { get; set; }
            public string Safra { get; set; }
            public System.DateTime DataDeEmissao { get; set; }
            public System.DateTime? DataExecucaoInicial { get; set; }
            public System.DateTime? DataExecucaoFinal { get; set; }
            public int IdFazenda { get; set; }
            public string NomeDaFazenda { get; set; }
            public int IdOperacaoAgricola { get; set; }
            public string NomeDaOperacao { get; set; }
            public int IdCultura { get; set; }
            public string NomeDaCultura { get; set; }
        }
    }
}
