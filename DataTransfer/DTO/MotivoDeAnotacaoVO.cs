namespace DataTransfer.DTO
{
    public static class MotivoDeAnotacaoVO
    {
        public const string JustificativaAusenciaNFPdf = "JustificativaAusenciaNFPdf";
        public const string JustificativaAusenciaNFXml = "JustificativaAusenciaNFXml";
    }
}
