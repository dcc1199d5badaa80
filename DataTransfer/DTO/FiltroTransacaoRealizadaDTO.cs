/*
 * Selection of recorded transactions between two dates, each end marked by HasDataInicial or
 * HasDataFinal, by user, screen and transaction.
 */
namespace DataTransfer.DTO
{
    public class FiltroTransacaoRealizadaDTO
    {
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }
        public bool HasDataFinal { get; set; }
        public bool HasDataInicial { get; set; }
        /// <summary>
        /// These single-value fields sit beside the plural lists below; the lists start empty while
        /// these strings start null.
        /// </summary>
        public string NomeUsuario { get; set; }
        public string Tela { get; set; }
        public string Transacao { get; set; }
        public System.Collections.Generic.List<string> Usuarios { get; set; } = new System.Collections.Generic.List<string>();
        public System.Collections.Generic.List<string> Telas { get; set; } = new System.Collections.Generic.List<string>();
        public System.Collections.Generic.List<string> Transacoes { get; set; } = new System.Collections.Generic.List<string>();
    }
}
