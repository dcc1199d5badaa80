/*
 * Four constants whose values repeat their names, for passing these field names as text.
 */
namespace Infra.Attributes
{
    public static class NotaFiscalDeSaidaReferenciadaFields
    {
        public const string ChaveDeAcesso = "ChaveDeAcesso";
        public const string Id = "Id";
        public const string IdNota = "IdNota";
        public const string TimeStamp = "TimeStamp";
    }
}
