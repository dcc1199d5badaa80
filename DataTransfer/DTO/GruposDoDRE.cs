namespace DataTransfer.DTO
{
    public static class GruposDoDRE
    {
        public const string GruposCompativeisComCentrosDeCustos = "GruposCompativeisComCentrosDeCustos";
        public const string GruposCompativeisComUnidadesDeNegocio = "GruposCompativeisComUnidadesDeNegocio";
    }
}
