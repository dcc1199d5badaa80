/*
 * Describes a stock group by name and active flag, with one required accounting account and three
 * optional account links that may be null.
 */
namespace DataTransfer.DTO
{
    public class GrupoDeEstoqueDTO
    {
        public bool Ativo { get; set; }
        public int Id { get; set; }
        public int IdContaContabil { get; set; }
        public int? IdContaMercadoriasAReceber { get; set; }
        public int? IdContaOrcamento { get; set; }
        public int? IdCustoDespesa { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
