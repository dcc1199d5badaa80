namespace DataTransfer.DTO
{
    public class FiltroDoDemonstrativoDeResultadoDeContratosDTO
    {
        public string MesFinal { get; set; }
        public string MesInicial { get; set; }
        public string Ordem { get; set; }
    }
}
