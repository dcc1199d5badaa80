namespace DataTransfer.DO
{
    public static class OperacaoFinanceiraVO
    {
        public const string LiberacaoDeFinanciamento = "LiberacaoDeFinanciamento";
    }
}
