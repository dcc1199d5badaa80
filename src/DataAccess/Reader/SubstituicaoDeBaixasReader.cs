/*
 * Runs two LINQ to SQL reads for a supplier and maps them to substitution DTOs. The first read
 * returns that supplier's payables, and the second returns the payments recorded against those
 * payables.
 */
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using DataTransfer.DTO;
using DataTransfer.DTO.Lookups;
using Domain.entity;

namespace DataAccess.Reader
{
    public class SubstituicaoDeBaixasReader : BasicReader
    {
        public List<SubstituicaoDeBaixasDTO.ContaAPagar> ListaContasAPagar(int idFornecedor)
        {
            // Ordering by id after due date gives payables that share a due date a fixed order.
            var select = from contaAPagar in Db.ContasAPagar
                         where contaAPagar.IdFornecedor == idFornecedor
                         orderby contaAPagar.DataVencimento, contaAPagar.Id
                         select new SubstituicaoDeBaixasDTO.ContaAPagar
                         {
                             DataVencimento = contaAPagar.DataVencimento,
                             Id = contaAPagar.Id,
                             NumeroDocumento = contaAPagar.NumeroDocumento,
                             NumeroParcela = contaAPagar.NumeroParcela,
                             Valor = contaAPagar.Valor,
                         };

            return select.ToList();
        }

        public List<SubstituicaoDeBaixasDTO.Baixa> ListaBaixas(int idFornecedor)
        {
            // An inner join, so payables without a payment produce no rows, and a payable paid in
            // several parts produces one row per payment. No ordering is applied, so rows come
            // back in whatever order the database returns them.
            var select = from contaAPagar in Db.ContasAPagar
                         join pagamento in Db.GetTable<PagamentoDeTitulo>() on contaAPagar.Id equals pagamento.IdContaAPagar
                         where contaAPagar.IdFornecedor == idFornecedor
                         select new SubstituicaoDeBaixasDTO.Baixa
                         {
                             DataPagamento = pagamento.DataPagamento,
                             Id = pagamento.Id,
                             IdContaAPagar = pagamento.IdContaAPagar,
                             IdContaCorrente = pagamento.IdContaCorrente,
                             IdMovimentacaoFinanceira = pagamento.IdMovimentacaoFinanceira,
                             ValorPago = pagamento.ValorPago,
                         };

            return select.ToList();
        }
    }
}
