namespace DataTransfer.DTO
{
    public class FiltroDoRelatorioDeEstoquePorItemELocalDTO
    {
        public System.Collections.Generic.List<int> IdsTipos { get; set; }
    }
}
