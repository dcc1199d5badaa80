/*
 * Carries a cash-book report. Filtro holds the period and the companies requested. The result
 * gives the company names and the period as text, plus Detalhes, with one line per posting: its
 * account, counter-entry, optional inflow or outflow and a balance value.
 */
namespace DataTransfer.DTO
{
    public class LivroCaixaDTO
    {
        /// <summary>
        /// A BindingList, so a bound view follows lines as they are added or removed.
        /// </summary>
        public System.ComponentModel.BindingList<DataTransfer.DTO.LivroCaixaDTO.Detalhe> Detalhes { get; set; }
        public string NomesDasEmpresas { get; set; }
        public string Periodo { get; set; }

        public class Detalhe
        {
            public string ClassificacaoContabil { get; set; }
            public string ClassificacaoDaContraPartida { get; set; }
            public int CodigoReduzidoDaContraPartida { get; set; }
            public int CodigoReduzidoDaContaContabil { get; set; }
            public System.DateTime DataReferencia { get; set; }
            public string Historico { get; set; }
            public int IdLancamentoContabil { get; set; }
            public string NomeDaContaContabil { get; set; }
            public string NomeDaContraPartida { get; set; }
            public string NomeDaUnidadeDeNegocio { get; set; }
            public string NomeDoCentroDeCusto { get; set; }
            public string NomeFavorecido { get; set; }
            public decimal? ValorEntrada { get; set; }
            public decimal? ValorSaida { get; set; }
            /// <summary>
            /// Non-nullable, unlike ValorEntrada and ValorSaida, and nothing in this class computes
            /// it.
            /// </summary>
            public decimal ValorSaldo { get; set; }
        }

        public class Filtro
        {
            public System.DateTime DataInicial { get; set; }
            public System.DateTime DataFinal { get; set; }
            /// <summary>
            /// Ids of the companies to report on; the list is not initialized here.
            /// </summary>
            public System.Collections.Generic.List<int> IdsEmpresas { get; set; }
        }
    }
}
