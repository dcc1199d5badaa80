/*
 * Maps labor-report headers and their items between LINQ to SQL entity tables and business
 * objects. Reads go through two IQueryable projections, and ConsultaApontamento joins a header to
 * its items. Saving writes the header first, then its items. Objects with Id 0 are queued for
 * insert, other objects overwrite the entity found by Id, and persisted items missing from the
 * business object are queued for deletion. Every insert and delete is only queued on the shared Db
 * context, so nothing reaches the database until that context submits its changes.
 */
using DataAccess.Entity;
using Domain;
using Domain.ControleAgricola;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository
{
    public class ApontamentoDeMaoDeObraRepository : RepositoryBase, IApontamentoDeMaoDeObraRepository
    {
        /// <summary>
        /// Copies every item field except Id onto the entity, and hands both timestamps to Copia.
        /// </summary>
        internal void CopyToEntity(ApontamentoDeMaoDeObraBO.Item bo, ItemDeApontamentoDeMaoDeObraEntity entity)
        {
            Copia(bo.TimeStamp, entity.TimeStamp);
            entity.HorasTrabalhadas = bo.HorasTrabalhadas;
            entity.IdApontamento = bo.IdApontamento;
            entity.IdFuncionario = bo.IdFuncionario;
            entity.Producao = bo.Producao;
            entity.Remuneracao = bo.Remuneracao;
        }

        /// <summary>
        /// Deferred query: the projection runs in the database only when enumerated, and the
        /// returned headers carry no items.
        /// </summary>
        public IQueryable<ApontamentoDeMaoDeObraBO> QueryApontamentos
        {
            get
            {
                var table = Db.GetTable<ApontamentoDeMaoDeObraEntity>();
                var ret = table.Select(apontamento => new ApontamentoDeMaoDeObraBO
                {
                    DataDeReferencia = apontamento.DataDeReferencia,
                    Id = apontamento.Id,
                    IdOrdemDeServico = apontamento.IdOrdemDeServico,
                    Meta = apontamento.Meta,
                    RemuneracaoPorUnidade = apontamento.RemuneracaoPorUnidade,
                    RemuneracaoPorUnidadeAcimaDaMeta = apontamento.RemuneracaoPorUnidadeAcimaDaMeta,
                    TimeStamp = apontamento.TimeStamp,
                });

                return ret;
            }
        }

        public IQueryable<ApontamentoDeMaoDeObraBO.Item> QueryItens
        {
            get
            {
                var table = Db.GetTable<ItemDeApontamentoDeMaoDeObraEntity>();
                var ret = table.Select(item => new ApontamentoDeMaoDeObraBO.Item
                {
                    HorasTrabalhadas = item.HorasTrabalhadas,
                    Id = item.Id,
                    IdApontamento = item.IdApontamento,
                    IdFuncionario = item.IdFuncionario,
                    Producao = item.Producao,
                    Remuneracao = item.Remuneracao,
                    TimeStamp = item.TimeStamp,
                });

                return ret;
            }
        }

        /// <summary>
        /// Returns null when no header has the id. Otherwise the items are passed to AdicionaItens
        /// as an unexecuted query filtered on the header id.
        /// </summary>
        public ApontamentoDeMaoDeObraBO ConsultaApontamento(int idApontamento)
        {
            var apontamento = QueryApontamentos.FirstOrDefault(i => i.Id == idApontamento);

            if (apontamento == null)
                return null;

            var itens = QueryItens.Where(i => i.IdApontamento == idApontamento);

            apontamento.AdicionaItens(itens);

            return apontamento;
        }

        /// <summary>
        /// Runs the header first; salvaItens then looks up persisted items by apontamento.Id.
        /// </summary>
        public void SalvaApontamento(ApontamentoDeMaoDeObraBO apontamento)
        {
            salvaApontamento(apontamento);

            salvaItens(apontamento);
        }

        /// <summary>
        /// Ids with no matching row are ignored, and an empty sequence queues nothing.
        /// </summary>
        public void ExcluiApontamentos(IEnumerable<int> idsApontamentos)
        {
            var apont = Db.GetTable<ApontamentoDeMaoDeObraEntity>();

            List<ApontamentoDeMaoDeObraEntity> list = apont.Cast<ApontamentoDeMaoDeObraEntity>()
                                                           .Where(a => idsApontamentos.Contains(a.Id))
                                                           .ToList();

            apont.DeleteAllOnSubmit(list);
        }

        private void salvaApontamento(ApontamentoDeMaoDeObraBO apontamento)
        {
            var apont = Db.GetTable<ApontamentoDeMaoDeObraEntity>();

            // An Id of 0 marks a header that has not been saved yet.
            if (apontamento.Id == 0)
            {
                var data = new ApontamentoDeMaoDeObraEntity();

                copyToEntity(apontamento, data);

                // Subscribes the business object's EntityChanged to later property changes on the
                // new entity.
                data.PropertyChanged += apontamento.EntityChanged;

                apont.InsertOnSubmit(data);
            }
            else
            {
                var data = apont.Cast<ApontamentoDeMaoDeObraEntity>().FirstOrDefault(i => i.Id == apontamento.Id);

                // A nonzero Id with no row means the header is not in the table, so the save stops
                // here.
                if (data == null)
                    throw new Exception($"Apontamento {apontamento.Id} não encontrado!");

                copyToEntity(apontamento, data);
                
                data.PropertyChanged += apontamento.EntityChanged;
            }
        }

        /// <summary>
        /// Id is not copied, so the entity keeps its own key, whether loaded or newly created.
        /// </summary>
        private void copyToEntity(ApontamentoDeMaoDeObraBO bo, ApontamentoDeMaoDeObraEntity entity)
        {
            Copia(bo.TimeStamp, entity.TimeStamp);
            entity.DataDeReferencia = bo.DataDeReferencia;
            entity.IdOrdemDeServico = bo.IdOrdemDeServico;
            entity.Meta = bo.Meta;
            entity.RemuneracaoPorUnidade = bo.RemuneracaoPorUnidade;
            entity.RemuneracaoPorUnidadeAcimaDaMeta = bo.RemuneracaoPorUnidadeAcimaDaMeta;
        }

        private void salvaItens(ApontamentoDeMaoDeObraBO apontamento)
        {
            var itens = Db.GetTable<ItemDeApontamentoDeMaoDeObraEntity>();

            // Holds this header's persisted items by Id. Each matched item is removed, so only
            // items absent from the business object remain at the end.
            Dictionary<int, ItemDeApontamentoDeMaoDeObraEntity> itensPersistidos = itens.Cast<ItemDeApontamentoDeMaoDeObraEntity>()
                                                                                        .Where(p => p.IdApontamento == apontamento.Id)
                                                                                        .ToDictionary(p => p.Id);

            foreach (var bo in apontamento.Itens)
            {
                // Example: persisted ids {5, 6, 7} and business-object item ids {5, 0}. Item 5 is
                // updated and removed from the dictionary, item 0 is inserted, and 6 and 7 are
                // left for deletion.
                if (bo.Id == 0)
                {
                    var data = new ItemDeApontamentoDeMaoDeObraEntity();

                    CopyToEntity(bo, data);

                    data.PropertyChanged += bo.EntityChanged;
                    // New items are wired both ways: entity changes notify the business object,
                    // and business-object changes notify the entity. Existing items get only the
                    // first link.
                    bo.PropertyChanged += data.BOChanged;

                    itens.InsertOnSubmit(data);
                }
                else
                {
                    // A nonzero item Id that is not among this header's persisted items throws.
                    if (!itensPersistidos.ContainsKey(bo.Id))
                        throw new Exception($"Item {bo.Id} não encontrado!");

                    var data = itensPersistidos[bo.Id];

                    itensPersistidos.Remove(bo.Id);

                    CopyToEntity(bo, data);

                    itensPersistidos.Remove(bo.Id);

                    data.PropertyChanged += bo.EntityChanged;
                }
            }

            // Deletion is queued only when some persisted items were left unmatched.
            if (itensPersistidos.Values.Any())
                itens.DeleteAllOnSubmit(itensPersistidos.Values);
        }
    }
}
