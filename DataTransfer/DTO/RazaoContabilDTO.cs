/*
 * Holds a general ledger report for one account. Text properties describe the filters: companies,
 * business units, cost centers, agricultural years and period. Detalhes holds the ledger lines,
 * and the line flagged IsSaldoInicial is read through SaldoInicial.
 */
using System.Linq;

namespace DataTransfer.DTO
{
    public class RazaoContabilDTO
    {
        public bool ContaExigeCentroDeCustos { get; set; }
        public bool ContaExigeUnidadeDeNegocios { get; set; }
        public string DescricaoDaContaContabil { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.RazaoContabilDTO.Detail> Detalhes { get; set; }
        public string IncluirPrevisoes { get; set; }
        public string NomesDasUnidadesDeNegocios { get; set; }
        public string NomesDosAnosAgricolas { get; set; }
        public string NomesDosCentrosDeCustos { get; set; }
        public string NomesDasEmpresas { get; set; }
        public string Periodo { get; set; }
        /// <summary>
        /// First throws when no line has IsSaldoInicial set, and a null Detalhes throws as well. If
        /// several lines are flagged, the first in list order is returned.
        /// </summary>
        public Detail SaldoInicial => Detalhes.First(d => d.IsSaldoInicial);

        public class Detail
        {
            public string Descricao { get; set; }
            public bool IsSaldoFinal { get; set; }
            public bool IsSaldoInicial { get; set; }
            public System.DateTime? DataReferencia { get; set; }
            public int? IdLancamento { get; set; }
            public string NumeroDocumento { get; set; }
            public decimal? ValorCredito { get; set; }
            public decimal? ValorDebito { get; set; }
            public decimal? ValorSaldo { get; set; }
        }
    }
}
