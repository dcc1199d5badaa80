/*
 * Records one moisture test of a product sample at a date and time, with the lot, sample number
 * and vehicle plate. Its readings of moisture, impurities, damaged grains, hectolitre weight and
 * temperature are optional, and a row timestamp is kept.
 */
namespace DataTransfer.DTO
{
    public class DeterminacaoDeUmidadeDTO
    {
        public decimal? Avariados { get; set; }
        public System.DateTime DataEHora { get; set; }
        public int Id { get; set; }
        public decimal? Impurezas { get; set; }
        public string NomeDoProduto { get; set; }
        public int? NumeroDaAmostra { get; set; }
        public string NumeroDoLote { get; set; }
        public decimal? PesoHectolitrico { get; set; }
        public string PlacaDoVeiculo { get; set; }
        public decimal? Temperatura { get; set; }
        public byte[] TimeStamp { get; set; }
        public decimal? Umidade { get; set; }
    }
}
