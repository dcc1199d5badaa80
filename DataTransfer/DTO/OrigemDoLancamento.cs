/*
 * String constant naming an entry source. Its value matches its name.
 */
namespace DataTransfer.DTO
{
    public static class OrigemDoLancamento
    {
        public const string MovimentacaoFinanceira = "MovimentacaoFinanceira";
    }
}
