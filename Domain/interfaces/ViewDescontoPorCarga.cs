namespace Domain.interfaces
{
    public class ViewDescontoPorCarga
    {
        public int IdAnoAgricola { get; set; }
        public int IdCultura { get; set; }
    }
}
