namespace DataTransfer.DTO
{
    public class DetalhesResultadoPorTalhaoDTO
    {
        public string DescricaoDaContaContabil { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.DetalhesResultadoPorTalhaoDTO.Detalhe> Detalhes { get; set; }

        public class Detalhe
        {
            public string Descricao { get; set; }
            public bool IsSaldoFinal { get; set; }
            public bool IsSaldoInicial { get; set; }
            public decimal ValorSaldo { get; set; }
        }
    }
}
