/*
 * Holds the text constant CREDITO, so callers compare against one shared literal.
 */
namespace DataTransfer.DTO
{
    public static class TipoPartidaContabil
    {
        public const string CREDITO = "CREDITO";
    }
}
