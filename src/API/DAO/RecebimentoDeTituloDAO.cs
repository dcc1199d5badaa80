/*
 * Queries payment receipts by receivable, by financial movement or by id. Each query is handed to
 * montaRecebimentos, which builds the returned list. Exclui deletes a given set of receipts.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.entity;

namespace DataAccess.DAO
{
    public partial class RecebimentoDeTituloDAO : DAO<RecebimentoDeTitulo>
    {
        public List<RecebimentoDeTitulo> ListaRecebimentosDoTitulo(int idContaAReceber)
        {
            // Only this listing orders receipts, oldest receipt date first.
            var recebimentos = db.GetTable<RecebimentoDeTitulo>().Where(recebimento => recebimento.IdContaAReceber == idContaAReceber).OrderBy(recebimento => recebimento.DataRecebimento);

            return this.montaRecebimentos(recebimentos);
        }

        public List<RecebimentoDeTitulo> ListaRecebimentosDaMovimentacaoFinanceira(int idMovimentacaoFinanceira)
        {
            var recebimentos = db.GetTable<RecebimentoDeTitulo>().Where(recebimento => recebimento.IdMovimentacaoFinanceira == idMovimentacaoFinanceira);

            return this.montaRecebimentos(recebimentos);
        }

        public RecebimentoDeTitulo Consulta(int idRecebimento)
        {
            var recebimentos = db.GetTable<RecebimentoDeTitulo>().Where(recebimento => recebimento.Id == idRecebimento);

            // Returns null when no receipt has this id.
            return this.montaRecebimentos(recebimentos).FirstOrDefault();
        }

        public void Exclui(List<RecebimentoDeTitulo> recebimentos)
        {
            // All deletions are queued and then committed together by the single SubmitChanges.
            db.GetTable<RecebimentoDeTitulo>().DeleteAllOnSubmit(recebimentos);
            db.SubmitChanges();
        }
    }
}
