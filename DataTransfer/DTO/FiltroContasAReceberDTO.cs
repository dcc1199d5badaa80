namespace DataTransfer.DTO
{
    public class FiltroContasAReceberDTO
    {
        public bool IsFiltrarPeriodoDeRecebimento { get; set; }
    }
}
