namespace DataTransfer.DTO
{
    public class FiltroDeMDFesDTO
    {
        public bool IsIncluirQualquerEmpresa { get; set; }
        public bool IsIncluirQualquerInscricao { get; set; }
    }
}
