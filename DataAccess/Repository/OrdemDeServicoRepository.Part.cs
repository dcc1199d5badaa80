/*
 * Syncs the child collections of an OrdemDeServicoBO with their tables. Five wrappers pass
 * lavouras, insumos, máquinas, operadores and apontamentos to the generic salvaDaOrdem, each
 * scoped to rows whose IdOrdemDeServico equals ordem.Id. InsertOnSubmit and DeleteAllOnSubmit only
 * queue changes on each Table; they reach the database when the owning context submits them.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using DataAccess.Entity;
using Domain.ControleAgricola;

namespace DataAccess.Repository
{
    public partial class OrdemDeServicoRepository
    {
        /// <summary>
        /// The scope filter reads ordem.Id, so it must already identify the ordem whose stored rows
        /// are compared.
        /// </summary>
        private void salvaLavouras(OrdemDeServicoBO ordem) =>
            salvaDaOrdem(ordem.Lavouras, b => b.Id, Db.GetTable<LavouraDeOrdemDeServicoEntity>(), t => t.Where(e => e.IdOrdemDeServico == ordem.Id), adapta);

        private void salvaInsumos(OrdemDeServicoBO ordem) =>
            salvaDaOrdem(ordem.Insumos, b => b.Id, Db.GetTable<InsumoDeOrdemDeServicoEntity>(), t => t.Where(e => e.IdOrdemDeServico == ordem.Id), adapta);

        private void salvaMaquinas(OrdemDeServicoBO ordem) =>
            salvaDaOrdem(ordem.Maquinas, b => b.Id, Db.GetTable<MaquinaDeOrdemDeServicoEntity>(), t => t.Where(e => e.IdOrdemDeServico == ordem.Id), adapta);

        private void salvaOperadores(OrdemDeServicoBO ordem) =>
            salvaDaOrdem(ordem.Operadores, b => b.Id, Db.GetTable<OperadorDeOrdemDeServicoEntity>(), t => t.Where(e => e.IdOrdemDeServico == ordem.Id), adapta);

        private void salvaApontamentos(OrdemDeServicoBO ordem) =>
            salvaDaOrdem(ordem.Apontamentos, b => b.Id, Db.GetTable<ApontamentoDeOrdemDeServicoEntity>(), t => t.Where(e => e.IdOrdemDeServico == ordem.Id), adapta);

        /// <summary>
        /// Grava os itens de uma ordem: insere os novos (Id 0), altera os que já estão no banco e exclui os do banco que a
        /// ordem não traz mais (adapta liga os eventos entre item e entidade).
        /// </summary>
        private void salvaDaOrdem<TBO, TEntity>(IEnumerable<TBO> itens, Func<TBO, int> id, Table<TEntity> tabela,
            Func<IQueryable<TEntity>, IQueryable<TEntity>> daOrdem, Action<TBO, TEntity> adapta) where TEntity : Domain.entity.BasicEntity, new()
        {
            // Loads the ordem's stored rows once, keyed by Id; ToDictionary throws if two share an
            // Id. Whatever is still in it after the loop gets deleted.
            var existentes = daOrdem(tabela).ToList().ToDictionary(e => e.Id);
            // A null collection counts as empty, which leaves every stored row in the dictionary
            // and so deletes them all.
            foreach (var item in itens ?? Enumerable.Empty<TBO>())
            {
                // A new entity is never added to the dictionary, so the delete below cannot touch
                // it.
                if (id(item) == 0)
                {
                    var entity = new TEntity();
                    adapta(item, entity);
                    tabela.InsertOnSubmit(entity);
                    continue;
                }
                // A non-zero Id must be one of this ordem's stored rows; an Id from another ordem,
                // or repeated in itens after its row was already removed, throws.
                if (!existentes.TryGetValue(id(item), out var existente))
                    throw new Exception($"Item {id(item)} da ordem de serviço não encontrado!");
                adapta(item, existente);
                // Removing the matched row keeps it from the delete. E.g. stored {5, 7} and items
                // {0, 5}: one insert, 5 updated, 7 deleted.
                existentes.Remove(id(item));
            }
            tabela.DeleteAllOnSubmit(existentes.Values);
        }
    }
}
