namespace DataTransfer.DTO
{
    public class ContratosDeVendaDeGraosDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.ContratosDeVendaDeGraosDTO.Contrato> Contratos { get; set; }

        public class Contrato
        {
        }
    }
}
