/*
 * Picks one storage place and whether items without balance count.
 */
namespace DataTransfer.DTO
{
    public class FiltroDeInsumosDoEstoqueDTO
    {
        public int IdLocalDeArmazenagem { get; set; }
        public bool IsConsiderarItensSemSaldo { get; set; }
    }
}
