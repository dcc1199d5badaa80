namespace DataTransfer.DTO
{
    public class FiltroSinteseDasManutencoesDoAtivoFixoDTO
    {
        public bool IsFiltrarAnosAgricolas { get; set; }
        public bool IsFiltrarPeriodo { get; set; }
        public bool IsFiltrarUnidadesDeNegocios { get; set; }
    }
}
