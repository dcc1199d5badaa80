/*
 * Records one processing run: a quantity of raw material taken from a storage place and lot, and
 * the products it turned into. Each product has its stock item, storage place, lot, quantity and
 * yield. Rendimento is stored as given, and nothing here derives it from the quantities.
 */
namespace DataTransfer.DTO
{
    public class BeneficiamentoDTO
    {
        public int Id { get; set; }
        public System.DateTime Data { get; set; }
        public int IdMateriaPrima { get; set; }
        public string NomeDaMateriaPrima { get; set; }
        public int IdLocalDeArmazenagemDaMateriaPrima { get; set; }
        public string NumeroDoLoteDeMateriaPrima { get; set; }
        public decimal QuantidadeDeMateriaPrima { get; set; }
        public byte[] TimeStamp { get; set; }
        public System.Collections.Generic.List<Produto> Produtos { get; set; }

        public class Produto
        {
            public int Id { get; set; }
            public int IdBeneficiamento { get; set; }
            public int IdItemDeEstoque { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            public int IdLocalDeArmazenagem { get; set; }
            public string NumeroDoLote { get; set; }
            public decimal Quantidade { get; set; }
            public decimal Rendimento { get; set; }
        }
    }
}
