/*
 * Represents an accounting entry: a header (company, agricultural year, document, origin, value,
 * forecast and balance-transfer flags) and its lines in Partidas. Each line has an account, a
 * debit or credit value and optional cost centre, business unit, property and client or supplier.
 * Creditos filters the lines that carry a credit. Both the header and each line carry a TimeStamp
 * byte array.
 */
namespace DataTransfer.DTO
{
    public class LancamentoContabilDTO
    {
        public System.DateTime DataReferencia { get; set; }
        public string Historico { get; set; }
        public int Id { get; set; }
        public int IdAnoAgricola { get; set; }
        public int IdAnoAgricolaOriginal { get; set; }
        public int IdEmpresa { get; set; }
        public int IdOrigem { get; set; }
        public bool IsPrevisao { get; set; }
        public bool IsTransferenciaDeSaldo { get; set; }
        public string NomeDaEmpresa { get; set; }
        public string NomeDoAnoAgricola { get; set; }
        public string NumeroDocumento { get; set; }
        public string Origem { get; set; }
        /// <summary>
        /// A BindingList, so a bound view is notified when lines are added or removed.
        /// </summary>
        public System.ComponentModel.BindingList<DataTransfer.DTO.LancamentoContabilDTO.Partida> Partidas { get; set; }
        public byte[] TimeStamp { get; set; }
        public decimal Valor { get; set; }

        /// <summary>The entry's credit lines.</summary>
        public System.Collections.Generic.IEnumerable<Partida> Creditos => System.Linq.Enumerable.Where(Partidas ?? new System.ComponentModel.BindingList<Partida>(), p => p.ValorCredito != null);

        public class Partida
        {
            public int CodigoReduzidoDaContaContabil { get; set; }
            public bool ExigeCentroDeCustos { get; set; }
            public bool ExigeUnidadeDeNegocios { get; set; }
            public string Historico { get; set; }
            public int Id { get; set; }
            public int? IdCentroDeCustos { get; set; }
            public int? IdClienteFornecedor { get; set; }
            public int IdContaContabil { get; set; }
            public int? IdImovelRural { get; set; }
            public int IdLancamento { get; set; }
            public int? IdUnidadeDeNegocios { get; set; }
            public int? IdVinculo { get; set; }
            public bool IsPrevisao { get; set; }
            public string NomeDaContaContabil { get; set; }
            public string NomeDaUnidadeOuCentro { get; set; }
            public string NomeDoClienteFornecedor { get; set; }
            public string NumeroDoContratoDeServicos { get; set; }
            public decimal Quantidade { get; set; }
            public byte[] TimeStamp { get; set; }
            public string TipoDeVinculo { get; set; }
            /// <summary>
            /// Null, not zero, marks a line with no credit, and Creditos depends on that.
            /// </summary>
            public decimal? ValorCredito { get; set; }
            public decimal? ValorDebito { get; set; }
        }
    }
}
