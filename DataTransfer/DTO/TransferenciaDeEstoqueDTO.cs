/*
 * Moves a quantity of one stock item, for a lot number, from an origin location to a destination
 * location on a reference date, with a document number.
 */
namespace DataTransfer.DTO
{
    public class TransferenciaDeEstoqueDTO
    {
        public int Id { get; set; }
        public System.DateTime DataReferencia { get; set; }
        public int IdLocalDeOrigem { get; set; }
        public int IdLocalDeDestino { get; set; }
        public int IdItemDeEstoque { get; set; }
        public string NumeroDoLote { get; set; }
        public decimal Quantidade { get; set; }
        public string NumeroDocumento { get; set; }

    }
}
