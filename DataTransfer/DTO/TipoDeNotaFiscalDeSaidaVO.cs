namespace DataTransfer.DTO
{
    public static class TipoDeNotaFiscalDeSaidaVO
    {
        public const string NotaFiscal = "NotaFiscal";
    }
}
