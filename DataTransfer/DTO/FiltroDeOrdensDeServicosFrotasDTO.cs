/*
 * Fleet service order selection by order number, clients, suppliers, entry period and pending
 * status, with an IsFiltrar… flag for each criterion. NumeroDeDiasDoPeriodoDeEntrada derives the
 * span from PeriodoDeEntrada's flags and dates, counting both ends: from day 1 to day 10 of a
 * month gives 9 + 1 = 10 days, and the same day twice gives 1.
 */
namespace DataTransfer.DTO
{
    public class FiltroDeOrdensDeServicosFrotasDTO
    {
        public bool IsConsiderarOrdensComPendencias { get; set; }
        public bool IsConsiderarOrdensSemPendencias { get; set; }
        public bool IsFiltrarClientes { get; set; }
        public bool IsFiltrarDataDeEntrada { get; set; }
        public bool IsFiltrarFornecedores { get; set; }
        public bool IsFiltrarNumeroDaOS { get; set; }
        public bool IsFiltrarPendencias { get; set; }
        public int NumeroDaOS { get; set; }
        public System.Collections.Generic.List<int> IdsClientes { get; set; } = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<int> IdsFornecedores { get; set; } = new System.Collections.Generic.List<int>();
        /// <summary>
        /// Created up front because the day count reads its flags and dates directly; were it null,
        /// that count would throw once IsFiltrarDataDeEntrada is true.
        /// </summary>
        public PeriodoDTO PeriodoDeEntrada { get; set; } = new PeriodoDTO();
        /// <summary>Days the entry period spans; unbounded (int.MaxValue) unless it is filtered with both dates.</summary>
        public int NumeroDeDiasDoPeriodoDeEntrada => IsFiltrarDataDeEntrada && PeriodoDeEntrada.ConsiderarDataInicial && PeriodoDeEntrada.ConsiderarDataFinal
            ? (PeriodoDeEntrada.DataFinal.Date - PeriodoDeEntrada.DataInicial.Date).Days + 1 : int.MaxValue;
    }
}
