/*
 * Represents an IRPF entry: a header with date, company, document, value and a closing-of-year
 * flag, plus Partidas. Each line posts a value to an IRPF account with a nature, an optional
 * client or supplier and an optional rural property.
 */
using System.Collections.Generic;
namespace DataTransfer.DTO
{
    public class LancamentoIRPFDTO
    {
        public class Partida
        {
            public int Id { get; set; }
            public int IdLancamento { get; set; }
            public int IdContaIRPF { get; set; }
            public int? IdClienteFornecedor { get; set; }
            public string NomeDoClienteFornecedor { get; set; }
            public int? IdImovelRural { get; set; }
            /// <summary>
            /// The side is carried as text next to a single Valor, not as separate debit and credit
            /// values as in LancamentoContabilDTO.
            /// </summary>
            public string Natureza { get; set; }
            public string Historico { get; set; }
            public decimal Valor { get; set; }
        }

        public System.DateTime DataReferencia { get; set; }
        public string Historico { get; set; }
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        /// <summary>
        /// Nullable here, unlike IdOrigem in LancamentoContabilDTO.
        /// </summary>
        public int? IdOrigem { get; set; }
        public bool IsEncerramentoDeExercicio { get; set; }
        public string NomeDaEmpresa { get; set; }
        public string NumeroDocumento { get; set; }
        public byte[] TimeStamp { get; set; }
        public decimal Valor { get; set; }
        public List<Partida> Partidas { get; set; }
    }
}
