/*
 * Keeps the entry-nature text DEBITO as one constant, so callers compare against a single
 * spelling.
 */
namespace DataTransfer.Proxy
{
    public static class NaturezaDoLancamento
    {
        public const string DEBITO = "DEBITO";
    }
}
