/*
 * Lists advance balances per company and account, sorted, with their grand total.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class AdiantamentosAFornecedoresDTO
    {
        public List<SaldoDeAdiantamentoDTO> Itens { get; set; }
        public decimal SaldoTotal { get; set; }

        public void Normaliza()
        {
            // A null list becomes empty. Rows with the same company and account names fall back to
            // the account id, so the order is fixed.
            Itens = (Itens ?? new List<SaldoDeAdiantamentoDTO>()).OrderBy(i => i.NomeDaEmpresa).ThenBy(i => i.NomeDaConta).ThenBy(i => i.IdContaAdiantamento).ToList();
            // Summed over the sorted list; 0 when it is empty.
            SaldoTotal = Itens.Sum(i => i.Saldo);
        }
    }
}
