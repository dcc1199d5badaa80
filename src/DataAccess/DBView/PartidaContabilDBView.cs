/*
 * Maps rows of view_partidaContabil for read-only LINQ to SQL queries. Each row flattens an
 * accounting posting (Partida) together with its entry (Lancamento), agricultural year, company,
 * ledger account, cost centre, client or supplier, business unit and service contract. Property
 * prefixes show which source each column comes from, and because no Column sets a Name, the
 * property names must equal the view's column names. No primary key is declared, so the
 * DataContext never tracks or submits changes for these objects.
 */
namespace DataAccess.DBView {
    [System.Data.Linq.Mapping.Table (Name = "view_partidaContabil")]
    public class PartidaContabilDBView {
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int LancamentoId { get; set; }

        /// <summary>
        /// The timestamp bytes are plain data here: the Column is not marked IsVersion, so LINQ to
        /// SQL uses them for no concurrency check and only reads them.
        /// </summary>
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public byte[] LancamentoTimeStamp { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public System.DateTime LancamentoDataReferencia { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int LancamentoIdAnoAgricola { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int LancamentoIdEmpresa { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string LancamentoHistorico { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string LancamentoNumeroDocumento { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string LancamentoOrigem { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int LancamentoIdOrigem { get; set; }

        /// <summary>
        /// DbType declares an int column behind a bool property, so LINQ to SQL converts the stored
        /// integer to bool when it reads the row; the same holds for
        /// LancamentoIsTransferenciaDeSaldo.
        /// </summary>
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never, DbType = "int")]
        public bool LancamentoIsPrevisao { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never, DbType = "int")]
        public bool LancamentoIsTransferenciaDeSaldo { get; set; }

        /// <summary>
        /// If an entry has several posting rows, LancamentoValor appears on each of them, so
        /// summing it over rows counts the entry once per posting; for example, an entry of 100
        /// with two postings sums to 200.
        /// </summary>
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public decimal LancamentoValor { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int PartidaId { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public byte[] PartidaTimeStamp { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int PartidaIdContaContabil { get; set; }

        /// <summary>
        /// The client or supplier, link, cost centre and business unit ids are nullable, so a
        /// posting may lack any of them, whereas PartidaIdContaContabil is not nullable.
        /// </summary>
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int? PartidaIdClienteFornecedor { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int? PartidaIdVinculo { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int? PartidaIdCentroDeCusto { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int? PartidaIdUnidadeDeNegocio { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public decimal PartidaQuantidade { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string PartidaTipoDeVinculo { get; set; }

        /// <summary>
        /// Natureza travels as a string next to PartidaValor; callers, not this type, apply
        /// whatever sign convention it implies.
        /// </summary>
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string PartidaNatureza { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public decimal PartidaValor { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string PartidaHistorico { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int? PartidaIdImovelRural { get; set; }

        /// <summary>
        /// The name and text columns from here on are strings, so a NULL in the view reads as null
        /// rather than throwing.
        /// </summary>
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string AnoAgricolaAnoFormatado { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string EmpresaNome { get; set; }

        /// <summary>
        /// ContaCodigoReduzido is a non-nullable int, so every posting row must resolve to a ledger
        /// account with this code or reading it throws.
        /// </summary>
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int  ContaCodigoReduzido { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string ContaNome { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string ContaGrupoDoDRE { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string ContaGrupoDeOrcamentoAgricola { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string CentroDeCustoNome { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string CliforNome { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string UnidadeDeNegocioNome { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string ContratoDeServicosNumero { get; set; }
    }
}
