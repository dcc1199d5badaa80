/*
 * Reads and writes product classifications and their items through two tables, mapping each row to
 * the business objects and back. The read methods load the matching classifications first, then
 * fetch their items in one more query and attach them with AdicionaItens. Salva handles the
 * classification before its items, and Id 0 marks a new record at both levels. Inserts and deletes
 * are only queued on the tables with InsertOnSubmit and DeleteAllOnSubmit. This class never
 * submits them.
 */
using DataAccess.Entity;
using Domain.Graos;
using Domain.interfaces;
using Infra.Connection;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository
{
    /// <summary>
    /// Takes the data context Db from RepositoryBase and implements the classification repository
    /// contract.
    /// </summary>
    public class ClassificacaoDeProdutoRepository : RepositoryBase, IClassificacaoDeProdutoRepository
    {
        /// <summary>
        /// Builds a composable projection from classification rows to BOs. The Where filters the
        /// callers add are combined with this projection before any rows are read.
        /// </summary>
        private IQueryable<ClassificacaoDeProdutoBO> QueryClassificacoes
        {
            get
            {
                return
                    from classificacao in Db.GetTable<ClassificacaoDeProdutoEntity>()
                    select new ClassificacaoDeProdutoBO
                    {
                        DataEHora = classificacao.DataEHora,
                        Id = classificacao.Id,
                        IdCultura = classificacao.IdCultura,
                        IdFazenda = classificacao.IdFazenda,
                        IdFornecedor = classificacao.IdFornecedor,
                        IdTabela = classificacao.IdTabela,
                        IdPesagem = classificacao.IdPesagem,
                        PlacaDoVeiculo = classificacao.PlacaDoVeiculo,
                        QuantidadeBase = classificacao.QuantidadeBase,
                        TimeStamp = classificacao.TimeStamp,
                        Tipo = classificacao.Tipo,
                        DeclarouSojaIntacta = classificacao.DeclarouSojaIntacta,
                        NumeroTesteSojaIntacta = classificacao.NumeroTesteSojaIntacta,
                        TesteSojaIntactaPositivo = classificacao.TesteSojaIntactaPositivo
                    };
            }
        }

        /// <summary>
        /// Does the same projection for item rows. Callers group the results by IdClassificacao to
        /// attach them to their parent.
        /// </summary>
        private IQueryable<ClassificacaoDeProdutoBO.Item> QueryItens
        {
            get
            {
                return
                    from item in Db.GetTable<ItemDeClassificacaoDeProdutoEntity>()
                    select new ClassificacaoDeProdutoBO.Item
                    {
                        Id = item.Id,
                        IdClassificacao = item.IdClassificacao,
                        IdVariavel = item.IdVariavel,
                        IsDescontoFixado = item.IsDescontoFixado,
                        Leitura = item.Leitura,
                        PercentagemDesconto = item.PercentagemDesconto,
                        QuantidadeBase = item.QuantidadeBase,
                        QuantidadeDesconto = item.QuantidadeDesconto,
                        TimeStamp = item.TimeStamp
                    };
            }
        }

        /// <summary>
        /// Runs one query for the classifications and one for all their items, no matter how many
        /// ids are given. Duplicate ids cause no duplicates, because Contains only tests
        /// membership.
        /// </summary>
        public List<ClassificacaoDeProdutoBO> Lista(IEnumerable<int> idsClassificacoes)
        {
            var classificacoes = QueryClassificacoes.Where(c => idsClassificacoes.Contains(c.Id)).ToList();
            // A lookup returns an empty sequence for a missing key. So a classification with no
            // items gets an empty set instead of an error.
            var itensPorClassificacao = QueryItens.Where(i => idsClassificacoes.Contains(i.IdClassificacao)).ToLookup(i => i.IdClassificacao);

            foreach (var classificacao in classificacoes)
            {
                // Each classification receives only the items whose IdClassificacao equals its Id.
                classificacao.AdicionaItens(itensPorClassificacao[classificacao.Id]);
            }

            return classificacoes;
        }
        /// <summary>
        /// Loads every classification linked to one weighing. Items for all of them come from one
        /// extra query.
        /// </summary>
        public List<ClassificacaoDeProdutoBO> ListaClassificacoesDaPesagem(int idPesagem)
        {
            var classificacoes = QueryClassificacoes.Where(c => c.IdPesagem == idPesagem).ToList();

            // Returning early when nothing was found skips the item query that would otherwise run
            // with an empty id list.
            if (!classificacoes.Any()) 
                return classificacoes;   
            
            // Materializing the ids into a list lets the item query use them as a Contains filter.
            var idsClassificacoes = classificacoes.Select(c => c.Id).Distinct().ToList();
            var itensPorClassificacao = QueryItens.Where(i => idsClassificacoes.Contains(i.IdClassificacao)).ToLookup(i => i.IdClassificacao);

            foreach (var classificacao in classificacoes)
            {
                classificacao.AdicionaItens(itensPorClassificacao[classificacao.Id]);
            }

            return classificacoes;
        }

        /// <summary>
        /// Returns null when no classification has this id, and in that case no item query runs.
        /// </summary>
        public ClassificacaoDeProdutoBO Consulta(int idClassificacao)
        {
            var classificacao = QueryClassificacoes.FirstOrDefault(c => c.Id == idClassificacao);
            
            if (classificacao == null) 
                return null;

            // The item query is passed to AdicionaItens without a ToList.
            classificacao.AdicionaItens(QueryItens.Where(i => i.IdClassificacao == idClassificacao));

            return classificacao;
        }

        /// <summary>
        /// The classification is processed first. salvaItens then reads classificacao.Id to decide
        /// whether item rows already exist.
        /// </summary>
        public void Salva(ClassificacaoDeProdutoBO classificacao)
        {
            salvaClassificacao(classificacao);
            salvaItens(classificacao);
        }

        /// <summary>
        /// Queues deletion of the classification rows only. This method does not touch the item
        /// rows that point to them.
        /// </summary>
        public void Exclui(IEnumerable<int> idsClassificacoes)
        {
            var classificacoesParaExcluir = from classificacao in Db.GetTable<ClassificacaoDeProdutoEntity>()
                                            where idsClassificacoes.Contains(classificacao.Id)
                                            select classificacao;

            Db.GetTable<ClassificacaoDeProdutoEntity>().DeleteAllOnSubmit(classificacoesParaExcluir);
        }

        /// <summary>
        /// An Id of 0 means a new classification. Any other Id must match an existing row, or an
        /// exception is thrown.
        /// </summary>
        private void salvaClassificacao(ClassificacaoDeProdutoBO classificacao)
        {
            if (classificacao.Id == 0)
            {
                var entity = new ClassificacaoDeProdutoEntity();

                adapta(classificacao, entity);

                // Subscribes the BO's EntityChanged handler to the entity's PropertyChanged. Later
                // changes to the entity are then reported to the BO.
                entity.PropertyChanged += classificacao.EntityChanged;

                Db.GetTable<ClassificacaoDeProdutoEntity>().InsertOnSubmit(entity);
            }
            else
            {
                // Loads the existing row so adapta can overwrite its fields. Any change to the row
                // is tracked on the entity itself.
                var entity = (from classificacaoEntity in Db.GetTable<ClassificacaoDeProdutoEntity>().Cast<ClassificacaoDeProdutoEntity>()
                              where classificacaoEntity.Id == classificacao.Id
                              select classificacaoEntity).FirstOrDefault();

                if (entity == null)
                    throw new System.Exception("Classificacao não encontrada!");

                adapta(classificacao, entity);

                entity.PropertyChanged += classificacao.EntityChanged;
            }
        }

        /// <summary>
        /// Syncs the BO's items with the stored rows. New items are inserted, matched items are
        /// updated, and stored items missing from the BO are deleted. For example, stored rows 5, 6
        /// and 7 against BO items 5, 7 and one with Id 0 give: 5 and 7 updated, one insert, and 6
        /// deleted.
        /// </summary>
        private void salvaItens(ClassificacaoDeProdutoBO classificacao)
        {
            // A new classification cannot have stored items yet. It gets an empty dictionary and
            // no query runs.
            var itensJaCadastrados = classificacao.Id == 0 ? new Dictionary<int, ItemDeClassificacaoDeProdutoEntity>() : (from item in Db.GetTable<ItemDeClassificacaoDeProdutoEntity>()
                                                                                                                           where item.IdClassificacao == classificacao.Id
                                                                                                                           select item).ToDictionary(i => i.Id);

            foreach (var item in classificacao.Itens)
            {
                if (item.Id == 0)
                {
                    var entity = new ItemDeClassificacaoDeProdutoEntity();

                    adapta(item, entity);

                    entity.PropertyChanged += item.EntityChanged;
                    // The handlers are wired both ways. The entity reports its changes to the
                    // item, and the item reports its changes to the entity.
                    item.PropertyChanged += entity.BOChanged;
                    
                    Db.GetTable<ItemDeClassificacaoDeProdutoEntity>().InsertOnSubmit(entity);
                }
                else
                {
                    // A non-zero Id that does not belong to this classification throws. So does an
                    // Id repeated in Itens, because the first match already removed it from the
                    // dictionary.
                    var entity = itensJaCadastrados.ContainsKey(item.Id) ? itensJaCadastrados[item.Id] : null;

                    if (entity == null)
                        throw new System.Exception("Item de classificação não encontrado!");

                    adapta(item, entity);

                    entity.PropertyChanged += item.EntityChanged;
                    item.PropertyChanged += entity.BOChanged;

                    // Whatever stays in the dictionary after the loop is a stored item the BO no
                    // longer holds.
                    itensJaCadastrados.Remove(item.Id);
                }
            }

            // Deletion is queued only for those leftover rows, and only when at least one remains.
            if (itensJaCadastrados.Values.Any())
                Db.GetTable<ItemDeClassificacaoDeProdutoEntity>().DeleteAllOnSubmit(itensJaCadastrados.Values);
        }

        /// <summary>
        /// Copies every field except Id onto the entity. The key of a new entity is never set here.
        /// </summary>
        private void adapta(ClassificacaoDeProdutoBO bo, ClassificacaoDeProdutoEntity entity)
        {
            // The timestamp goes through Copia, while the other fields are assigned directly.
            Copia(bo.TimeStamp, entity.TimeStamp);

            entity.DataEHora = bo.DataEHora;
            entity.IdCultura = bo.IdCultura;
            entity.IdFazenda = bo.IdFazenda;
            entity.IdFornecedor = bo.IdFornecedor;
            entity.IdTabela = bo.IdTabela;
            entity.IdPesagem = bo.IdPesagem;
            entity.PlacaDoVeiculo = bo.PlacaDoVeiculo;
            entity.QuantidadeBase = bo.QuantidadeBase;
            entity.Tipo = bo.Tipo;
            entity.DeclarouSojaIntacta = bo.DeclarouSojaIntacta;
            entity.NumeroTesteSojaIntacta = bo.NumeroTesteSojaIntacta;
            entity.TesteSojaIntactaPositivo = bo.TesteSojaIntactaPositivo;
        }

        /// <summary>
        /// Copies every item field except Id, in the same way as the classification overload.
        /// </summary>
        private void adapta(ClassificacaoDeProdutoBO.Item bo, ItemDeClassificacaoDeProdutoEntity entity)
        {
            Copia(bo.TimeStamp, entity.TimeStamp);

            entity.IdClassificacao = bo.IdClassificacao;
            entity.IdVariavel = bo.IdVariavel;
            entity.IsDescontoFixado = bo.IsDescontoFixado;
            entity.Leitura = bo.Leitura;
            entity.PercentagemDesconto = bo.PercentagemDesconto;
            entity.QuantidadeBase = bo.QuantidadeBase;
            entity.QuantidadeDesconto = bo.QuantidadeDesconto;
        }
    }
}
