/*
 * Reads and writes receivable accounts (ContaAReceber). Every method shares one data context,
 * taken from WorkingUnit.GetDb when the object is created. Query methods filter the receivables
 * table and pass the result to montaContasAReceber. Consulta may also attach contract numbers, and
 * Salva inserts or updates the account and then marks it Persisted.
 */
namespace DataAccess.DAO
{
    using System.Collections.Generic;
    using System.Linq;
    using Constants;
    using DataAccess.Context;
    using DataAccess.Repository;
    using Domain.entity;

    public partial class ContaAReceberDAO : GenericDAO<ContaAReceber>
    {
        /// <summary>
        /// Set once per instance, so all queries and submits of this object share one context and
        /// its change tracking.
        /// </summary>
        private readonly AppDataContext db = WorkingUnit.GetDb();

        public List<ContaAReceber> Lista(List<int> idsContasAReceber)
        {
            var contasAReceber = db.GetTable<ContaAReceber>().Where(conta => idsContasAReceber.Contains(conta.Id));
            return montaContasAReceber(contasAReceber);
        }

        public List<ContaAReceber> ListaContasDasFaturas(List<int> idsFaturas)
        {
            // An empty id list returns an empty list at once, without running a query.
            if (!idsFaturas.Any())
                return new List<ContaAReceber>();

            // Receivables without a fatura are dropped before the nullable IdFatura is cast, and
            // the results are ordered by due date.
            var contasAReceber = db.ContasAReceber.Where(conta => conta.IdFatura != null && idsFaturas.Contains((int)conta.IdFatura)).OrderBy(conta => conta.DataVencimento);
            return montaContasAReceber(contasAReceber).ToList();
        }

        public List<ContaAReceber> ListaContasDaOrigem(string origem, int idOrigem)
        {
            // Matches receivables of one origin record, with the earliest due date first.
            var contasAReceber = db.GetTable<ContaAReceber>().Where(conta => conta.Origem == origem
                                                                          && conta.IdOrigem == idOrigem).OrderBy(conta => conta.DataVencimento);

            return montaContasAReceber(contasAReceber).ToList();
        }

        public ContaAReceber Consulta(int id)
        {
            var contasAReceber = db.ContasAReceber.Cast<ContaAReceber>().Where(conta => conta.Id == id);

            var contasAPagar = montaContasAReceber(contasAReceber);
            // When nothing matches, null is returned before the system parameter is read.
            if (!contasAPagar.Any())
                return null;

            // Contract numbers are attached only when the VERTICAL system parameter equals
            // "Serviços".
            bool ehServico = new ParametroDeSistemaRepository().ValorDeParametro("VERTICAL") == "Serviços";

            if (ehServico)
                anexaNumerosDosContratos(contasAPagar);

            return contasAPagar.FirstOrDefault();
        }

        public ContaAReceber Salva(ContaAReceber contaAReceber)
        {
            return contaAReceber.Id == 0 ? insert(contaAReceber) : update(contaAReceber);
        }

        public bool IsRecebimentoConsolidado(int idMovimentacaoFinanceira)
        {
            var recebimentosDeTitulos = db.GetTable<Domain.entity.RecebimentoDeTitulo>()
                .Where(recebimento => recebimento.IdMovimentacaoFinanceira == idMovimentacaoFinanceira);

            // True only when more than one receipt record refers to the financial movement.
            return recebimentosDeTitulos.Count() > 1;
        }

        public bool Unica(int idContaAReceber, int idCliente, string numeroDocumento)
        {
            // An empty document number becomes null, so it matches stored null or empty numbers.
            // The account's own Id is excluded, so an update does not clash with itself.
            if (numeroDocumento == string.Empty) numeroDocumento = null;

            var contasAReceber = db.ContasAReceber.Where(c => c.IdCliente == idCliente
                                                         && (c.NumeroDocumento == numeroDocumento
                                                         || (c.NumeroDocumento == null && numeroDocumento == null)
                                                         || (c.NumeroDocumento == string.Empty && numeroDocumento == null))
                                                         && c.Id != idContaAReceber);

            return !contasAReceber.Any();
        }

        public bool Unica(int idContaAReceber, int idCliente, string numeroDocumento, string numeroParcela)
        {
            // The installment number is normalised like the document number, and both must match
            // for a duplicate.
            if (numeroDocumento == string.Empty) numeroDocumento = null;
            if (numeroParcela == string.Empty) numeroParcela = null;

            var contasAReceber = db.ContasAReceber.Where(c => c.IdCliente == idCliente
                                                         && (c.NumeroDocumento == numeroDocumento
                                                         || (c.NumeroDocumento == null && numeroDocumento == null)
                                                         || (c.NumeroDocumento == string.Empty && numeroDocumento == null))
                                                         && (c.NumeroParcela == numeroParcela
                                                         || (c.NumeroParcela == null && numeroParcela == null)
                                                         || (c.NumeroParcela == string.Empty && numeroParcela == null))
                                                         && c.Id != idContaAReceber);

            return !contasAReceber.Any();
        }

        private ContaAReceber insert(ContaAReceber contaAPagar)
        {
            db.GetTable<ContaAReceber>().InsertOnSubmit(contaAPagar);
            db.SubmitChanges();
            // State changes to Persisted only after SubmitChanges succeeds.
            contaAPagar.State = Infra.Type.State.Persisted;
            return contaAPagar;
        }

        private ContaAReceber update(ContaAReceber contaAPagar)
        {
            // Attach is skipped when the shared context already tracks this entity, for example
            // one inserted earlier through this same instance.
            if (!isAttached(contaAPagar)) db.GetTable<ContaAReceber>().Attach(contaAPagar, true);
            db.SubmitChanges();
            contaAPagar.State = Infra.Type.State.Persisted;
            return contaAPagar;
        }

        private bool isAttached(ContaAReceber contaAPagar)
        {
            return db.GetTable<ContaAReceber>().GetOriginalEntityState(contaAPagar) != null;
        }
    }
}
