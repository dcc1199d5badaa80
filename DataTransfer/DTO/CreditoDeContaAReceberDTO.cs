/*
 * Carries one credit entry of a receivable as a flat record. It holds the ledger account, entry
 * and split it posts to, with its amount, history and document number. Its cost-centre, party,
 * rural-property and business-unit links are nullable.
 */
namespace DataTransfer.DTO
{
    public class CreditoDeContaAReceberDTO
    {
        public string Historico { get; set; }
        public int? IdCentroDeCusto { get; set; }
        public int? IdClienteFornecedor { get; set; }
        public int IdContaAReceber { get; set; }
        public int IdContaContabil { get; set; }
        public int? IdImovelRural { get; set; }
        public int IdLancamento { get; set; }
        public int IdPartida { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
        public string NumeroDocumento { get; set; }
        public decimal Valor { get; set; }
    }
}
