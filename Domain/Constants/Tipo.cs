namespace Domain.Constants
{
    public static class Tipo
    {
        /// <summary>Ids of the contract types (Contrato.IdTipoDeContrato).</summary>
        public static class Contrato
        {
            public const int VendaDeGraos = 1;
        }
    }
}
