namespace Domain.Vendas
{
    public static class TipoDeDocumentoLCDPRVO
    {
        public const string Outros = "Outros";
    }
}
