namespace Domain
{
    public static class normalizer
    {
        public const string FilaDeFaturamentoNormalizer = "FilaDeFaturamentoNormalizer";
    }
}
