/*
 * Reads and writes payable accounts (ContaAPagar) through a LINQ to SQL data context. Each query
 * filters the accounts table, or joins it with a related table or view, and passes the result to
 * montaContasAPagar to build the returned list. Most methods fetch the context from
 * WorkingUnit.GetDb on every call. ListaContasAIntegrar and the Unica overloads use the context
 * the caller passes in. Salva sends an account with Id 0 to insert and any other to update; both
 * submit at once and mark the entity Persisted.
 */
namespace DataAccess.DAO
{
    using System.Collections.Generic;
    using System.Linq;
    using Constants;
    using DataAccess.Context;
    using Domain.entity;

    public partial class ContaAPagarDAO : GenericDAO<ContaAPagar>
    {
        /// <summary>
        /// Contains on the id list becomes a membership test in the generated query, so only
        /// accounts whose Id is in the list come back.
        /// </summary>
        public List<ContaAPagar> Lista(List<int> idsContasAPagar)
        {
            var db = WorkingUnit.GetDb();

            var contasAPagar = db
                .ContasAPagar
                .Where(conta => idsContasAPagar.Contains(conta.Id));

            return montaContasAPagar(contasAPagar);
        }

        public List<ContaAPagar> Lista(string origem, int idOrigem)
        {
            var db = WorkingUnit.GetDb();

            var contasAPagar = db
                .ContasAPagar
                .Where(conta => conta.Origem == origem && conta.IdOrigem == idOrigem);

            return montaContasAPagar(contasAPagar);
        }

        /// <summary>
        /// Works like the single-origin overload, but an account matches when its Origem is any of
        /// the given values and its IdOrigem equals idOrigem.
        /// </summary>
        public List<ContaAPagar> Lista(List<string> origens, int idOrigem)
        {
            var db = WorkingUnit.GetDb();

            var contasAPagar = db
                .ContasAPagar
                .Where(conta => origens.Contains(conta.Origem) && conta.IdOrigem == idOrigem);

            return montaContasAPagar(contasAPagar);
        }

        /// <summary>
        /// Recupera todas as contas a pagar (principal) de um fornecedor que ainda não estão totalmente integradas.
        /// </summary>
        /// <param name="db">Contexto de acesso ao banco de dados.</param>
        /// <param name="idFornecedor">Id do fornecedor.</param>
        /// <returns>Lista de contas a pagar em aberto, ordenada pela data de emissão e depois pelo id.</returns>
        public List<ContaAPagar> ListaContasAIntegrar(AppDataContext db, int idFornecedor)
        {
            // Keeps only accounts that have a row in the integration view and whose integrated
            // value is still below Valor. Ordering by DataEmissao and then Id gives a fixed order
            // when issue dates tie.
            var contas = from conta in db.ContasAPagar
                         join integracao in db.GetTable<DBView.IntegracaoDeContaAPagarDBView>() on conta.Id equals integracao.IdContaAPagar
                         where conta.IdFornecedor == idFornecedor
                             && integracao.ValorIntegrado < conta.Valor
                         orderby conta.DataEmissao, conta.Id
                         select new { conta, integracao };

            var contasCalculadasTolist = new List<ContaAPagar>();

            // atribuindo o valor integrado e o saldo a integrar
            foreach (var c in contas)
            {
                // Enumerating contas runs the query. The view's integrated value is copied onto
                // the entity and the remainder is taken from ValorPrincipal; for example, 100 and
                // 30 give SaldoAIntegrar 70.
                c.conta.ValorIntegrado = c.integracao.ValorIntegrado;
                c.conta.SaldoAIntegrar = c.conta.ValorPrincipal - c.conta.ValorIntegrado;
                contasCalculadasTolist.Add(c.conta);
            }

            // The computed accounts are now in memory, and AsQueryable lets them go through the
            // same montaContasAPagar path as the database queries.
            var listaContasCalculadas = montaContasAPagar(contasCalculadasTolist.AsQueryable());
            return listaContasCalculadas;
        }

        public List<ContaAPagar> ListaContasAPagarDasAutorizacoes(List<int> idsAutorizacoes)
        {
            var db = WorkingUnit.GetDb();

            var itensDeAutorizacoes = db.GetTable<Entity.ItemDeAutorizacaoDePagamentoEntity>();
            var contasAPagar = db.GetTable<ContaAPagar>();

            // Joins authorization items to accounts, so an account referenced by several items of
            // the selected authorizations is returned once per item.
            var contas = from itemDeAutorizacao in itensDeAutorizacoes
                         join contaAPagar in contasAPagar on itemDeAutorizacao.IdContaAPagar equals contaAPagar.Id
                         where idsAutorizacoes.Contains(itemDeAutorizacao.IdAutorizacao)
                         select contaAPagar;

            return montaContasAPagar(contas);
        }

        public ContaAPagar Consulta(int id)
        {
            var db = WorkingUnit.GetDb();
            var contasAPagar = db.ContasAPagar
                                .Cast<ContaAPagar>()
                                .Where(conta => conta.Id == id);

            // FirstOrDefault yields null when no account has this id.
            return montaContasAPagar(contasAPagar).FirstOrDefault();
        }

        public ContaAPagar Salva(ContaAPagar contaAPagar)
        {
            var db = WorkingUnit.GetDb();
            return contaAPagar.Id == 0 ? insert(db, contaAPagar) : update(db, contaAPagar);
        }

        public void AtualizaContasAPagar(IEnumerable<ContaAPagar> contasAPagar)
        {
            var db = WorkingUnit.GetDb();

            // Each account is attached as modified, with no check on whether the context already
            // tracks it, and one SubmitChanges call then writes them all.
            foreach (var contaAPagar in contasAPagar)
                db.GetTable<ContaAPagar>().Attach(contaAPagar, true);

            db.SubmitChanges();
        }

        public bool IsPagamentoConsolidado(int idMovimentacaoFinanceira)
        {
            var db = WorkingUnit.GetDb();
            var pagamentosDeTitulos = db.GetTable<Domain.entity.PagamentoDeTitulo>()
                .Where(pagamento => pagamento.IdMovimentacaoFinanceira == idMovimentacaoFinanceira);
            // True only when more than one payment record points to the movement: one record gives
            // false, two give true.
            return pagamentosDeTitulos.Count() > 1;
        }

        public bool Unica(AppDataContext db, int idContaAPagar, int idFornecedor, string numeroDocumento)
        {
            // An empty document number is treated as missing, so the query matches stored null or
            // empty numbers. The account's own Id is excluded, so saving it again is not counted
            // as a duplicate.
            if (numeroDocumento == string.Empty) numeroDocumento = null;

            var contasAPagar = db.ContasAPagar.Where(c => c.IdFornecedor == idFornecedor
                                                        && (c.NumeroDocumento == numeroDocumento
                                                        || (c.NumeroDocumento == null && numeroDocumento == null)
                                                        || (c.NumeroDocumento == string.Empty && numeroDocumento == null))
                                                        && c.Id != idContaAPagar);

            return !contasAPagar.Any();
        }

        public bool Unica(AppDataContext db, int idContaAPagar, int idFornecedor, string numeroDocumento, string numeroParcela)
        {
            // Follows the same rule as the three-argument overload, with the installment number
            // normalised and compared the same way; both numbers must match for a clash.
            if (numeroDocumento == string.Empty) numeroDocumento = null;
            if (numeroParcela == string.Empty) numeroParcela = null;

            var contasAPagar = db.ContasAPagar.Where(c => c.IdFornecedor == idFornecedor
                                                        && (c.NumeroDocumento == numeroDocumento
                                                        || (c.NumeroDocumento == null && numeroDocumento == null)
                                                        || (c.NumeroDocumento == string.Empty && numeroDocumento == null))
                                                        && (c.NumeroParcela == numeroParcela
                                                        || (c.NumeroParcela == null && numeroParcela == null)
                                                        || (c.NumeroParcela == string.Empty && numeroParcela == null))
                                                        && c.Id != idContaAPagar);

            return !contasAPagar.Any();
        }

        private ContaAPagar insert(AppDataContext db, ContaAPagar contaAPagar)
        {
            db.GetTable<ContaAPagar>().InsertOnSubmit(contaAPagar);
            db.SubmitChanges();
            // State is set only after SubmitChanges returns; if the submit throws, the entity
            // keeps its previous state.
            contaAPagar.State = Infra.Type.State.Persisted;
            return contaAPagar;
        }

        private ContaAPagar update(AppDataContext db, ContaAPagar contaAPagar)
        {
            // LINQ to SQL refuses to attach an entity the context already tracks, so Attach is
            // skipped when an original state exists for it.
            if (!isAttached(db, contaAPagar)) db.GetTable<ContaAPagar>().Attach(contaAPagar, true);
            db.SubmitChanges();
            contaAPagar.State = Infra.Type.State.Persisted;
            return contaAPagar;
        }

        private bool isAttached(AppDataContext db, ContaAPagar contaAPagar)
        {
            return db.GetTable<ContaAPagar>().GetOriginalEntityState(contaAPagar) != null;
        }
    }
}
