/*
 * Stock report on a reference date for storage places and stock groups, with switches for
 * purchases to receive and zero-balance items.
 */
namespace DataTransfer.DTO
{
    public class FiltroDoRelatorioDeEstoqueDTO
    {
        public System.DateTime DataReferencia { get; set; }
        public System.Collections.Generic.List<int> IdsLocaisDeArmazenagem { get; set; }
        public System.Collections.Generic.List<int> IdsGruposDeEstoque { get; set; }

        public bool IsIncluirComprasAReceber { get; set; }
        public bool IsListarItensSemSaldo { get; set; }
    }
}
