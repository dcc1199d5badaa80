/*
 * Carries an IRPF journal: a header with company and period, optional opening and closing terms,
 * and the movements grouped by day. Each MovimentoDoDia holds its lines and the day's debit and
 * credit totals. Nothing here adds up the lines, so the totals are whatever value was assigned.
 */
namespace DataTransfer.DTO
{
    public class LivroDiarioIRPFDTO
    {
        public DataTransfer.DTO.LivroDiarioIRPFDTO.CabecalhoClass Cabecalho { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.LivroDiarioIRPFDTO.MovimentoDoDia> Movimentos { get; set; }
        /// <summary>
        /// A flag stored next to the two term texts; the texts are kept whatever its value.
        /// </summary>
        public bool IncluirTermosDeAberturaEEncerramento { get; set; }
        public string TermoDeAbertura { get; set; }
        public string TermoDeEncerramento { get; set; }

        public class CabecalhoClass
        {
            public string NomeDaEmpresa { get; set; }
            public System.DateTime DataInicial { get; set; }
            public System.DateTime DataFinal { get; set; }
        }

        public class MovimentoDoDia
        {
            public System.DateTime Data { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.LivroDiarioIRPFDTO.Partida> Partidas { get; set; }
            public decimal ValorDebito { get; set; }
            public decimal ValorCredito { get; set; }
        }

        public class Partida
        {
            public System.DateTime Data { get; set; }
            public int IdLancamento { get; set; }
            /// <summary>
            /// Nullable, while IdLancamento is a required int.
            /// </summary>
            public int? IdLancamentoBaixa { get; set; }
            public int IdPartida { get; set; }
            public int CodigoReduzido { get; set; }
            public string Classificacao { get; set; }
            public string NomeDaConta { get; set; }
            public string NumeroDocumento { get; set; }
            public string Historico { get; set; }
            /// <summary>
            /// Nullable for each side, unlike the non-nullable day totals in MovimentoDoDia.
            /// </summary>
            public decimal? ValorDebito { get; set; }
            public decimal? ValorCredito { get; set; }
        }
    }
}
