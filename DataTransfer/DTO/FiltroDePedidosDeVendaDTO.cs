/*
 * Sales order selection by company, client and period; all three start null, and each list has an
 * "include any" flag beside it.
 */
namespace DataTransfer.DTO
{
    public class FiltroDePedidosDeVendaDTO
    {
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; }
        public PeriodoDTO Periodo { get; set; }
        public bool IsIncluirQualquerCliente { get; set; }
        public System.Collections.Generic.List<int> IdsClientes { get; set; }

        public bool IsIncluirQualquerEmpresa { get; set; }
    }
}
