/*
 * Balance of fleet service orders by clients, suppliers and entry period, each with an IsFiltrar…
 * flag, plus payment and receipt situations.
 */
namespace DataTransfer.DTO
{
    public class FiltroDoBalancoDeOrdensDeServicosFrotasDTO
    {
        public System.Collections.Generic.List<int> IdsClientes { get; set; } = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<int> IdsFornecedores { get; set; } = new System.Collections.Generic.List<int>();
        public PeriodoDTO PeriodoDeEntrada { get; set; } = new PeriodoDTO();
        public bool IsFiltrarClientes { get; set; }
        public bool IsFiltrarDataDeEntrada { get; set; }
        public bool IsFiltrarFornecedores { get; set; }
        public bool IsFiltrarSituacaoDePagamento { get; set; }
        public bool IsFiltrarSituacaoDeRecebimento { get; set; }
        /// <summary>
        /// Four include switches split each side into orders with and without an outstanding
        /// balance; all start false, as do the two situation flags above them.
        /// </summary>
        public bool IsIncluirOrdensComSaldoAPagar { get; set; }
        public bool IsIncluirOrdensComSaldoAReceber { get; set; }
        public bool IsIncluirOrdensSemSaldoAPagar { get; set; }
        public bool IsIncluirOrdensSemSaldoAReceber { get; set; }
    }
}
