/*
 * Describes a loan contract between a lender and a borrower, each with its ledger account, plus a
 * current account for payments, whether payments are allowed and an active flag.
 */
namespace DataTransfer.DTO
{
    public class ContratoDeMutuoDTO
    {
        public bool Ativo { get; set; }
        public System.DateTime Data { get; set; }
        public int IdCedente { get; set; }
        public int IdContaContabilCedente { get; set; }
        public int IdContaContabilFavorecido { get; set; }
        public int IdContaCorrentePagamentos { get; set; }
        public int IdFavorecido { get; set; }
        public bool PermitePagamentos { get; set; }
        public int Id { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
