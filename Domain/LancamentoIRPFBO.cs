/*
 * Holds an IRPF ledger entry for a company, with its reference date, history, document number and
 * value. It also holds the list of debit and credit lines (Partidas), each keyed to an IRPF
 * account. A line may reference a client or supplier and a rural property, and it carries
 * provision keys.
 */
namespace Domain
{
    public class LancamentoIRPFBO : Domain.BasicBO
    {
        public System.Collections.Generic.List<Domain.LancamentoIRPFBO.Partida> Partidas { get; set; } = new System.Collections.Generic.List<Domain.LancamentoIRPFBO.Partida>();
        public System.DateTime DataReferencia { get; set; }
        public string Historico { get; set; }
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public int? IdOrigem { get; set; }
        public bool IsEncerramentoDeExercicio { get; set; }
        public string NumeroDocumento { get; set; }
        public byte[] TimeStamp { get; set; }
        /// <summary>
        /// A stored value; it is not computed here from the lines' debits or credits.
        /// </summary>
        public decimal Valor { get; set; }

        public class Partida : Domain.BasicBO
        {
            public string Historico { get; set; }
            public int Id { get; set; }
            public int? IdClienteFornecedor { get; set; }
            public int IdContaIRPF { get; set; }
            public int? IdImovelRural { get; set; }
            public int? IdImovelRuralOriginal { get; set; }
            public int IdLancamento { get; set; }
            public int IdLancamentoProvisao { get; set; }
            public int IdPartidaProvisao { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal? ValorCredito { get; set; }
            /// <summary>
            /// Natureza reads only this field. Any non-null value, even 0, makes the line DEBITO;
            /// for example, ValorDebito 0 with ValorCredito 50 still gives DEBITO. When both values
            /// are null, the line is CREDITO.
            /// </summary>
            public decimal? ValorDebito { get; set; }
            /// <summary>DEBITO ou CREDITO, conforme o valor que a partida tem.</summary>
            public string Natureza => ValorDebito != null ? "DEBITO" : "CREDITO";
        }
    
        /// <summary>
        /// Recreates the list if it was set to null, then appends. The lines' IdLancamento is left
        /// as given.
        /// </summary>
        public void AdicionaPartidas(System.Collections.Generic.IEnumerable<Domain.LancamentoIRPFBO.Partida> itens)
        {
            (Partidas ?? (Partidas = new System.Collections.Generic.List<Domain.LancamentoIRPFBO.Partida>())).AddRange(itens);
        }
    }
}
