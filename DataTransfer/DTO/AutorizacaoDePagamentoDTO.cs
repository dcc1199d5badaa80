namespace DataTransfer.DTO
{
    public class AutorizacaoDePagamentoDTO
    {
        public System.DateTime DataDeReferencia { get; set; }
        public string DescricaoDaContaCorrente { get; set; }
        public int Id { get; set; }
        public int IdContaCorrente { get; set; }
        public int IdEmpresa { get; set; }
        public bool PagamentoAutorizado { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
