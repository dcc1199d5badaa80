/*
 * Builds payment queries by account payable, by financial movement or by id, and hands each to
 * montaPagamentos, whose list result is what these methods return.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.entity;

namespace DataAccess.DAO
{
    public partial class PagamentoDeTituloDAO : DAO<PagamentoDeTitulo>
    {
        public List<PagamentoDeTitulo> ListaPagamentosDoTitulo(int idContaAPagar)
        {
            // Payments of an account payable come back in payment date order.
            var query = from pagamento in db.GetTable<PagamentoDeTitulo>().Where(pagamento => pagamento.IdContaAPagar == idContaAPagar)
                        orderby pagamento.DataPagamento
                        select pagamento;

            return montaPagamentos(query);
        }

        public List<PagamentoDeTitulo> ListaPagamentosDaMovimentacaoFinanceira(int idMovimentacaoFinanceira)
        {
            // No ordering is applied to payments of a financial movement.
            var query = from pagamento in db.GetTable<PagamentoDeTitulo>().Where(pagamento => pagamento.IdMovimentacaoFinanceira == idMovimentacaoFinanceira)
                        select pagamento;

            return montaPagamentos(query);
        }

        public PagamentoDeTitulo Consulta(int idPagamento)
        {
            var query = from pagamento in db.GetTable<PagamentoDeTitulo>().Where(pagamento => pagamento.Id == idPagamento)
                        select pagamento;

            // FirstOrDefault yields null when no payment has the given id.
            return montaPagamentos(query).FirstOrDefault();
        }
    }
}
