/*
 * A transfer between accounts: date, transfer type id, document number, description and amount.
 */
namespace DataTransfer.DTO
{
    public class TransferenciaEntreContasDTO
    {
        public int Id { get; set; }
        public System.DateTime Data { get; set; }
        public int IdTipoDeTransferencia { get; set; }
        public string NumeroDoDocumento { get; set; }
        public string Descricao { get; set; }
        public decimal Valor { get; set; }

    }
}
