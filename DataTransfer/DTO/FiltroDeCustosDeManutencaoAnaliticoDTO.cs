namespace DataTransfer.DTO
{
    public class FiltroDeCustosDeManutencaoAnaliticoDTO
    {
        public bool IsFiltrarAnosAgricolas { get; set; }
        public bool IsFiltrarCategorias { get; set; }
        public bool IsFiltrarFazendas { get; set; }
        public bool IsFiltrarPeriodo { get; set; }
        public bool IsFiltrarUnidadesDeNegocio { get; set; }
    }
}
