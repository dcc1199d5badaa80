namespace DataTransfer.DTO
{
    public static class TipoDeEntradaVO
    {
        public const string Bonificacao = "Bonificacao";
    }
}
