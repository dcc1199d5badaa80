namespace DataTransfer.DTO
{
    public class BateladasDeRacaoDTO
    {

        public class Destino
        {
        }

        public class Item
        {
            public System.DateTime? DataDeProducao { get; set; }
            public int IdBatelada { get; set; }
            public int IdItemDeEstoque { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            public int NumeroDaBatelada { get; set; }
            public string Observacoes { get; set; }
            public decimal QuantidadeAProduzir { get; set; }
            public decimal QuantidadeProduzida { get; set; }
        }
    }
}
