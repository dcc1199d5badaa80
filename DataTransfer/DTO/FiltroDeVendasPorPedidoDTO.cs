namespace DataTransfer.DTO
{
    public class FiltroDeVendasPorPedidoDTO
    {
        public bool IsIncluirQualquerCliente { get; set; }
        public bool IsIncluirQualquerEmpresa { get; set; }
        public bool IsIncluirQualquerItemDeEstoque { get; set; }
    }
}
