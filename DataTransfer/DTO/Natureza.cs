namespace DataTransfer.DTO
{
    public static class Natureza
    {
        /// <summary>The directions of a financial movement (MovimentacaoFinanceira.Natureza).</summary>
        public static class Movimentacao
        {
            public const string ENTRADA = "ENTRADA";
            public const string SAIDA = "SAIDA";
        }
    }
}
