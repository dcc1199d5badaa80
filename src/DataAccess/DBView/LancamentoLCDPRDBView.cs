/*
 * Maps rows of view_lancamentoLCDPR for read-only LINQ to SQL queries. Each row joins an
 * accounting entry and one of its postings with the company, an optional current account and its
 * bank details, an optional rural property, the origin document, an optional client or supplier,
 * and entry and exit amounts. No member is a primary key and every column uses UpdateCheck.Never,
 * so the type cannot be written back. Nullable properties mark columns the view may leave NULL,
 * and the rest must be filled in every row.
 */
namespace DataAccess.DBView {
    [System.Data.Linq.Mapping.Table (Name = "view_lancamentoLCDPR")]
    public class LancamentoLCDPRDBView {
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int IdLancamento { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int IdPartida { get; set; }

        /// <summary>
        /// Nullable, so a row may have no financial movement id.
        /// </summary>
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int? IdMovimentacaoFinanceira { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int IdEmpresa { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string NomeDaEmpresa { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public System.DateTime DataReferencia { get; set; }

        /// <summary>
        /// The bank and account columns below are strings, so they read as null without error on
        /// rows that have no current account.
        /// </summary>
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int? IdContaCorrente { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string TipoDeContaCorrente { get; set; }

        /// <summary>
        /// CodigoDoBanco and CodigoDaAgencia are strings, so leading zeros in the codes are kept as
        /// stored.
        /// </summary>
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string CodigoDoBanco { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string NomeDoBanco { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string CodigoDaAgencia { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string NumeroDaContaCorrente { get; set; }

        /// <summary>
        /// TipoLanc and CodigoDoTipoDeDocumento are plain ints whose codes are defined outside this
        /// type, and both must be non-NULL in every row.
        /// </summary>
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int TipoLanc { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string NumeroDocumento { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int? IdImovelRural { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string NirfDoImovelRural { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string Origem { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int? IdOrigem { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int CodigoDoTipoDeDocumento { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string Historico { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int? IdClienteFornecedor { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string CnpjCpfDoClienteFornecedor { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string NomeDoClienteFornecedor { get; set; }

        /// <summary>
        /// Both amounts are nullable, so a row can carry only one of them. LINQ Sum over a nullable
        /// decimal skips NULLs: a row with ValorEntrada 200 and ValorSaida NULL adds 200 to entries
        /// and nothing to exits.
        /// </summary>
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public decimal? ValorEntrada { get; set; } // Entradas

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public decimal? ValorSaida { get; set; } // Saídas
    }
}
