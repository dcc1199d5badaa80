/*
 * Holds one feed batch: the stock item it produces, the planned and produced quantities, the
 * ingredients with their average cost and quantity, and the destinations of the production. The
 * lists may be null, since nothing here creates them.
 */
namespace DataTransfer.DTO
{
    public class BateladaDeRacaoDTO
    {
        public System.Collections.Generic.List<DestinoDeBateladaDeRacaoDTO> Destinos { get; set; }

        public System.DateTime DataDeProducao { get; set; }
        public int IdBatelada { get; set; }
        public int IdItemDeEstoque { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.BateladaDeRacaoDTO.Ingrediente> Ingredientes { get; set; }
        public bool IsAvulsa { get; set; }
        public string NomeDoItemDeEstoque { get; set; }
        public int NumeroDaBatelada { get; set; }
        public string Observacoes { get; set; }
        public decimal QuantidadeAProduzir { get; set; }
        public decimal QuantidadeProduzida { get; set; }
        public byte[] TimeStamp { get; set; }

        public class Ingrediente
        {
            public decimal CustoMedio { get; set; }
            public int IdBatelada { get; set; }
            public int IdProduto { get; set; }
            public string NomeDoProduto { get; set; }
            public decimal Quantidade { get; set; }
            /// <summary>The ingredient's current stock in the feed mill's storage place.</summary>
            public decimal EstoqueAtual { get; set; }
        }
    }
}
