namespace Domain.Constants
{
    public static class Tipo
    {
        public const string Contrato = "Contrato";
    }
}
