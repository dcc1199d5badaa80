namespace DataTransfer.DTO
{
    public class FiltroDaGeracaoDeCaixaDTO
    {
        public bool IsFiltrarContasCorrentes { get; set; }
        public bool IsFiltrarEmpresas { get; set; }
        public bool IsFiltrarUnidadesDeNegocio { get; set; }
    }
}
