namespace DataTransfer.DTO
{
    public class FiltroDoDemonstrativoDeResultadoIRPFDTO
    {
        public int Ano { get; set; }
        public bool IsGrupo { get; set; }
        public string Ordem { get; set; }
    }
}
