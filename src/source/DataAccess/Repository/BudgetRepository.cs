/*
 * Saves and deletes budgets through the shared data context, queuing inserts, updates and deletes
 * that take effect only when the context submits them. SalvaBudget runs four steps in a fixed
 * order: it writes the budget row first, so that a new budget gets its Numero and Versao, then
 * rewrites the budget's verbas, its company links and its business-unit links. Each child step
 * loads the stored rows for the budget's Id and compares them with the business object. It inserts
 * what is new, updates what matches and deletes what is gone. The adapta overloads copy fields
 * into entities and wire PropertyChanged handlers between the entity and the business object.
 */
using DataAccess.Entity;
using Domain;
using Domain.ContabilidadeGerencial;
using Domain.interfaces;
using System;
using System.ComponentModel;
using System.Linq;

namespace DataAccess.Repository
{
    public class BudgetRepository : RepositoryBase, IBudgetRepository
    {
        public void SalvaBudget(BudgetBO budget)
        {
            salvaBudget(budget);
            salvaVerbas(budget);
            salvaRelacaoBudgetEmpresa(budget);
            salvaRelacaoBudgetUnidadeDeNegocio(budget);
        }

        public void ExcluiBudget(int idBudget)
        {
            BudgetEntity budget = Db.GetTable<BudgetEntity>()
                                    .Cast<BudgetEntity>()
                                    .Where(b => b.Id == idBudget)
                                    .FirstOrDefault();

            // A missing Id throws instead of returning quietly.
            if (budget == null) throw new Exception(String.Format("Orçamento {0} não encontrado!", idBudget));

            // Only the budget row is queued for deletion here; its verbas and relation rows are
            // left as they are.
            this.Db.GetTable<BudgetEntity>().DeleteOnSubmit(budget);
        }

        private void salvaBudget(BudgetBO budget)
        {
            BudgetEntity entity;

            // Id 0 marks a budget that has not been stored yet. A new budget with Numero 0 starts
            // a new series at version 1. A new budget that has a Numero but Versao 0 becomes the
            // next version of that series. If both are set, they are kept as given.
            if (budget.Id == 0)
            {
                if (budget.Numero == 0)
                {
                    budget.Numero = obtemProximoNumero();
                    budget.Versao = 1;
                }
                else if (budget.Versao == 0)
                {
                    budget.Versao = obtemProximaVersao(budget.Numero);
                }
                entity = new BudgetEntity();
                adapta(budget, entity);
                Db.GetTable<BudgetEntity>().InsertOnSubmit(entity);
            }
            else
            {
                entity = Db.GetTable<BudgetEntity>()
                                    .Cast<BudgetEntity>()
                                    .Where(o => o.Id == budget.Id)
                                    .FirstOrDefault();

                if (entity == null) throw new Exception(String.Format("Orçamento {0} não encontrado!", budget.Id));

                adapta(budget, entity);
            }
        }

        private void salvaVerbas(BudgetBO budget)
        {
            // Verbas whose ValorTotal is zero are never saved. Any stored row for such a verba
            // stays in verbasAntigas and is deleted at the end. For example, with stored Ids
            // {1,2,3} and incoming Id 1 (total 50) and Id 2 (total 0), row 1 is updated and rows 2
            // and 3 are deleted.
            var verbas = budget.VerbasAnaliticas.Where(v => v.ValorTotal != 0).OrderBy(v => v.Id).ToList();
            var verbasAntigas = Db.GetTable<VerbaDeBudgetEntity>()
                                            .Where(v => v.IdBudget == budget.Id)
                                            .ToDictionary(v => v.Id);

            foreach (var verba in verbas)
            {
                verba.IdBudget = budget.Id;

                VerbaDeBudgetEntity entity;
                if (verbasAntigas.ContainsKey(verba.Id))
                {
                    entity = verbasAntigas[verba.Id];
                    // Each matched row is removed from the dictionary, so whatever is left over
                    // after the loop is exactly the set of rows to delete.
                    verbasAntigas.Remove(verba.Id);
                }
                else
                {
                    entity = new VerbaDeBudgetEntity();
                    Db.GetTable<VerbaDeBudgetEntity>().InsertOnSubmit(entity);
                }
                adapta(verba, entity);
            }

            if (verbasAntigas.Count > 0) Db.GetTable<VerbaDeBudgetEntity>().DeleteAllOnSubmit(verbasAntigas.Values);
        }

        private void salvaRelacaoBudgetEmpresa(BudgetBO budget)
        {
            var relacoesAntigas = Db.GetTable<RelacaoBudgetEmpresaEntity>()
                          .Where(r => r.IdBudget == budget.Id)
                          .ToDictionary(r => r.IdEmpresa);

            // Companies already linked are skipped, so existing rows stay untouched and only
            // missing links are inserted.
            foreach (var idEmpresa in budget.IdsEmpresas)
            {
                if (relacoesAntigas.ContainsKey(idEmpresa)) continue;
                RelacaoBudgetEmpresaEntity relacao = new RelacaoBudgetEmpresaEntity();
                relacao.IdBudget = budget.Id;
                relacao.IdEmpresa = idEmpresa;
                // Only newly created relations subscribe to the budget's PropertyChanged, so their
                // BudgetChanged handler can react to later changes of the budget.
                budget.PropertyChanged += new PropertyChangedEventHandler(relacao.BudgetChanged);
                Db.GetTable<RelacaoBudgetEmpresaEntity>().InsertOnSubmit(relacao);
            }

            // Duplicate ids in IdsEmpresas make ToDictionary throw. By then, relations for the
            // duplicates have already been queued by the loop above.
            var empresasIds = budget.IdsEmpresas.ToDictionary(id => id);

            // Stored links whose company is no longer in IdsEmpresas are queued for deletion.
            foreach (var relacao in relacoesAntigas.Values)
            {
                if (empresasIds.ContainsKey(relacao.IdEmpresa)) continue;
                Db.GetTable<RelacaoBudgetEmpresaEntity>().DeleteOnSubmit(relacao);
            }
        }

        /// <summary>
        /// Follows the same diff as salvaRelacaoBudgetEmpresa, keyed by IdUnidade instead of
        /// IdEmpresa.
        /// </summary>
        private void salvaRelacaoBudgetUnidadeDeNegocio(BudgetBO budget)
        {
            var relacoesAntigas = Db.GetTable<RelacaoBudgetUnidadeDeNegocioEntity>()
                                     .Where(r => r.IdBudget == budget.Id)
                                     .ToDictionary(r => r.IdUnidade);

            foreach (var idUnidade in budget.IdsUnidadesDeNegocio)
            {
                if (relacoesAntigas.ContainsKey(idUnidade)) continue;
                RelacaoBudgetUnidadeDeNegocioEntity relacao = new RelacaoBudgetUnidadeDeNegocioEntity();
                relacao.IdBudget = budget.Id;
                relacao.IdUnidade = idUnidade;
                budget.PropertyChanged += new PropertyChangedEventHandler(relacao.BudgetChanged);
                Db.GetTable<RelacaoBudgetUnidadeDeNegocioEntity>().InsertOnSubmit(relacao);
            }

            // Duplicate ids in IdsUnidadesDeNegocio make ToDictionary throw.
            var unidadesIds = budget.IdsUnidadesDeNegocio.ToDictionary(id => id);

            foreach (var relacao in relacoesAntigas.Values)
            {
                if (unidadesIds.ContainsKey(relacao.IdUnidade)) continue;
                Db.GetTable<RelacaoBudgetUnidadeDeNegocioEntity>().DeleteOnSubmit(relacao);
            }
        }

        public void adapta(BudgetBO budget, BudgetEntity entity)
        {
            Copia(budget.TimeStamp, entity.TimeStamp);
            entity.Numero = budget.Numero;
            entity.Versao = budget.Versao;
            entity.Titulo = budget.Titulo;
            entity.Id = budget.Id;
            entity.IdAnoAgricola = budget.IdAnoAgricola;

            // Each call adds another handler, so the business object's EntityChanged runs whenever
            // this entity's properties change.
            entity.PropertyChanged += new PropertyChangedEventHandler(budget.EntityChanged);
        }

        public void adapta(BudgetBO.Verba verba, VerbaDeBudgetEntity entity)
        {
            Copia(verba.TimeStamp, entity.TimeStamp);
            entity.Id = verba.Id;
            entity.IdConta = verba.IdConta;
            entity.IdBudget = verba.IdBudget;
            entity.ValorInicial = verba.ValorInicial;
            entity.Valor01 = verba.Valor01;
            entity.Valor02 = verba.Valor02;
            entity.Valor03 = verba.Valor03;
            entity.Valor04 = verba.Valor04;
            entity.Valor05 = verba.Valor05;
            entity.Valor06 = verba.Valor06;
            entity.Valor07 = verba.Valor07;
            entity.Valor08 = verba.Valor08;
            entity.Valor09 = verba.Valor09;
            entity.Valor10 = verba.Valor10;
            entity.Valor11 = verba.Valor11;
            entity.Valor12 = verba.Valor12;

            entity.PropertyChanged += new PropertyChangedEventHandler(verba.EntityChanged);
            // Handlers are wired in both directions, so a change on either side reaches the other.
            verba.PropertyChanged += new PropertyChangedEventHandler(entity.BOChanged);
        }

        private int obtemProximoNumero()
        {
            try
            {
                var query = Db.GetTable<BudgetEntity>().Select(o => o.Numero);
                // The next number is one past the highest stored Numero. For example, stored
                // numbers 3 and 7 give 8.
                return query.Max() + 1;
            }
            catch
            {
                // Any exception from the query or from Max, as when there are no rows, yields 1.
                return 1;
            }
        }

        private int obtemProximaVersao(int numero)
        {
            try
            {
                var query = Db.GetTable<BudgetEntity>().Where(o => o.Numero == numero).Select(o => o.Versao);
                // This counts only versions of the same Numero. For example, versions 1 and 2 of
                // number 8 give 3. A failure here, such as no rows matching, yields 1.
                return query.Max() + 1;
            }
            catch
            {
                return 1;
            }
        }
    }
}
