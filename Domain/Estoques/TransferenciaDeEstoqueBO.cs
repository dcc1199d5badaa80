/*
 * Describes moving a quantity of one stock item, with an optional lot, from an origin storage
 * location to a destination location, together with a document number and a reference date.
 */
namespace Domain.Estoques
{
    public class TransferenciaDeEstoqueBO : Domain.BasicBO
    {
        public System.DateTime DataReferencia { get; set; }
        public int Id { get; set; }
        public int IdItemDeEstoque { get; set; }
        public int IdLocalDeDestino { get; set; }
        public int IdLocalDeOrigem { get; set; }
        public string NumeroDocumento { get; set; }
        public string NumeroDoLote { get; set; }
        public decimal Quantidade { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
