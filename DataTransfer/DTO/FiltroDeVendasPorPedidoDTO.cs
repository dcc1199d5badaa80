/*
 * Sales by order over a period, with company, client and stock item lists each paired with an
 * "include any" flag; the period and all lists start null.
 */
namespace DataTransfer.DTO
{
    public class FiltroDeVendasPorPedidoDTO
    {
        public PeriodoDTO Periodo { get; set; }
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; }
        public System.Collections.Generic.List<int> IdsClientes { get; set; }
        public System.Collections.Generic.List<int> IdsItensDeEstoque { get; set; }
        public bool IsIncluirQualquerCliente { get; set; }
        public bool IsIncluirQualquerEmpresa { get; set; }
        public bool IsIncluirQualquerItemDeEstoque { get; set; }
    }
}
