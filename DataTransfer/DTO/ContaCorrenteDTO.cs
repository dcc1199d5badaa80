/*
 * Carries one bank current account: its company, bank, branch and number, optional ledger account
 * and business unit, whether it has billing, its situation and type, and the ids of authorised
 * users.
 */
namespace DataTransfer.DTO
{
    public class ContaCorrenteDTO
    {
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public string NomeDaEmpresa { get; set; }
        public string Nome { get; set; }
        public int IdBanco { get; set; }
        public string CodigoAgencia { get; set; }
        public string Numero { get; set; }
        public int? IdContaContabil { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
        public bool PossuiCobranca { get; set; }
        /// <summary>Whether the account is in use (Situacao "ATIVA").</summary>
        public bool IsAtiva { get; set; }
        public byte[] TimeStamp { get; set; }
        /// <summary>
        /// May be null; nothing here creates the list.
        /// </summary>
        public System.Collections.Generic.List<int> IdsUsuariosAutorizados { get; set; }
        public string Situacao { get; set; }
        public string TipoDeConta { get; set; }
    }
}
