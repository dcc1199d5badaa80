/*
 * Links a company to a bank current account used for deposits.
 */
namespace DataTransfer.DTO
{
    public class ContaCorrenteParaDepositoDTO
    {
        /// <summary>A deposit account names the company and the bank account.</summary>
        public void Valida()
        {
        // Zero means not given; the company is checked first, so with both missing only its
        // message is thrown.
        if (IdEmpresa == 0) throw new System.Exception("Empresa não informada!");
        if (IdContaCorrente == 0) throw new System.Exception("Conta corrente não informada!");
        }
        public int IdContaCorrente { get; set; }
        public int IdEmpresa { get; set; }
        public int Id { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
