namespace DataTransfer.DTO
{
    public class RequisicaoDeCompraDTO
    {
        public System.DateTime Data { get; set; }
        public int Id { get; set; }
        public int? IdCentroDeCusto { get; set; }
        public int IdEmpresa { get; set; }
        public int IdUsuario { get; set; }
        public bool IsCompraEncerradaManualmente { get; set; }
        public string NomeDoSolicitante { get; set; }
        public int NumeroDeItens { get; set; }
        public int NumeroDeItensNaoPedidos { get; set; }
        public int NumeroDeItensParcialmentePedidos { get; set; }
        public int NumeroDeItensTotalmentePedidos { get; set; }
        public string SituacaoDaRequisicao { get; set; }
        public byte[] TimeStamp { get; set; }
        public string Titulo { get; set; }
    }
}
