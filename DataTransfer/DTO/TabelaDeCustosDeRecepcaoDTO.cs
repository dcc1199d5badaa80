/*
 * A reception cost table for one stock item: a named list of bands (Faixas) that can be switched
 * on or off, each pairing a moisture level (Umidade) with a cost per tonne.
 */
namespace DataTransfer.DTO
{
    public class TabelaDeCustosDeRecepcaoDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.TabelaDeCustosDeRecepcaoDTO.Faixa> Faixas { get; set; }
        public bool Ativa { get; set; }
        public int Id { get; set; }
        public int IdItemDeEstoque { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }

        public class Faixa
        {
            public decimal CustoPorTonelada { get; set; }
            public int Id { get; set; }
            public decimal Umidade { get; set; }
        }
    }
}
