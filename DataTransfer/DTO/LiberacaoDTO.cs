/*
 * Carries one release under a contract: its date, amount, financial movement id and the current
 * account's name.
 */
namespace DataTransfer.DTO
{
    public class LiberacaoDTO
    {
        public int IdContrato { get; set; }
        public int IdMovimentacaoFinanceira { get; set; }
        public System.DateTime Data { get; set; }
        public string NomeDaContaCorrente { get; set; }
        public decimal Valor { get; set; }
    }
}
