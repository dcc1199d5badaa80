namespace DataTransfer.DTO
{
    public static class TipoDeMovimentoDeImobilizadoVO
    {
        public const string Depreciacao = "Depreciacao";
    }
}
