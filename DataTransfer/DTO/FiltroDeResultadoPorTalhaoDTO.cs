namespace DataTransfer.DTO
{
    public class FiltroDeResultadoPorTalhaoDTO
    {
        public int IdCultura { get; set; }
        public bool IsFiltrarFazendas { get; set; }
        public bool IsFiltrarTalhoes { get; set; }
    }
}
