namespace DataTransfer.DTO
{
    public class FiltroDosIndicadoresDeBalancoDTO
    {
        public bool IsIncluirQualquerEmpresa { get; set; }
    }
}
