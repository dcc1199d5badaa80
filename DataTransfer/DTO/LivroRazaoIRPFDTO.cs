/*
 * Carries an IRPF ledger: a header, optional opening and closing terms, and one Razao per account
 * that pairs a Conta with its Partidas. SaldoInicial reads the first line of each account's list
 * as the opening balance. Whoever builds Partidas must therefore put that line first.
 */
namespace DataTransfer.DTO
{
    public class LivroRazaoIRPFDTO
    {
        public DataTransfer.DTO.LivroRazaoIRPFDTO.CabecalhoClass Cabecalho { get; set; }
        public bool IncluirTermosDeAberturaEEncerramento { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.LivroRazaoIRPFDTO.Razao> Razoes { get; set; }
        public string TermoDeAbertura { get; set; }
        public string TermoDeEncerramento { get; set; }

        public class CabecalhoClass
        {
            public System.DateTime DataFinal { get; set; }
            public System.DateTime DataInicial { get; set; }
            public string NomeDaConta { get; set; }
            public string NomeDaEmpresa { get; set; }
        }

        /// <summary>
        /// Identifies an account by Id and also by its reduced code and classification.
        /// </summary>
        public class Conta
        {
            public int Id { get; set; }
            public string Classificacao { get; set; }
            public int CodigoReduzido { get; set; }
            public string Nome { get; set; }
            public string Natureza { get; set; }
        }

        public class Partida
        {
            public System.DateTime Data { get; set; }
            public int IdConta { get; set; }
            public int IdLancamento { get; set; }
            public int? IdLancamentoBaixa { get; set; }
            public int IdPartida { get; set; }
            public string Historico { get; set; }
            public decimal? ValorCredito { get; set; }
            public decimal? ValorDebito { get; set; }
            /// <summary>
            /// A nullable balance on each line; nothing here computes it.
            /// </summary>
            public decimal? ValorSaldo { get; set; }
        }

        public class Razao
        {
            public DataTransfer.DTO.LivroRazaoIRPFDTO.Conta Conta { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.LivroRazaoIRPFDTO.Partida> Partidas { get; set; }
            /// <summary>The account's opening line (the first of its entries, put there by the reader).</summary>
            public DataTransfer.DTO.LivroRazaoIRPFDTO.Partida SaldoInicial => Partidas?.Count > 0 ? Partidas[0] : null;
        }
    }
}
