namespace DataTransfer.DTO
{
    public class FiltroDeConfirmacoesDeEntregaDTO
    {
        public bool IsFiltrarClientes { get; set; }
        public bool IsFiltrarEmpresas { get; set; }
        public bool IsFiltrarInscricoesEstaduais { get; set; }
    }
}
