namespace DataTransfer.DTO
{
    public static class Natureza
    {
        public const string Movimentacao = "Movimentacao";
    }
}
