/*
 * Maps purchase requisitions and their items between database entities and business objects. Reads
 * project table rows into RequisicaoDeCompraBO objects and attach each requisition's items,
 * grouped by requisition id. Saving writes the header first and then the items: a zero Id means a
 * new row, any other Id updates the stored row, and stored items missing from the BO are deleted.
 * Changes are only queued with InsertOnSubmit and DeleteOnSubmit, and no method here submits them.
 * Entity PropertyChanged events are wired to the BOs' EntityChanged handlers so the BOs hear of
 * later entity changes.
 */
using DataTransfer.Entity;
using DataAccess.Entity;
using Domain.Compras;
using Domain.entity;
using Domain.Estoque;
using Domain.Imobilizado;
using Domain.Manutencao;
using Domain.Patrimonio;
using Domain.Pessoas;
using Domain.Suprimentos;
using Domain.Transferencias;
using Domain.Validators;
using Domain.Validators.Compras;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository {

    public class RequisicaoDeCompraRepository : RepositoryBase, Domain.interfaces.IRequisicaoDeCompraRepository {

        /// <summary>
        /// Builds a fresh projection of requisition headers with no items on each access. Because
        /// it stays an IQueryable, the filters callers add are composed into the query before it
        /// runs.
        /// </summary>
        private IQueryable<RequisicaoDeCompraBO> QueryRequisicoes {
            get {
                var query = from requisicao in Db.GetTable<RequisicaoDeCompraEntity>()
                            select new RequisicaoDeCompraBO {
                                Data = requisicao.Data,
                                Id = requisicao.Id,
                                IdCentroDeCusto = requisicao.IdCentroDeCusto,
                                IdEmpresa = requisicao.IdEmpresa,
                                IdUsuario = requisicao.IdUsuario,
                                IsCompraEncerradaManualmente = requisicao.IsCompraEncerradaManualmente,
                                NomeDoSolicitante = requisicao.NomeDoSolicitante,
                                SituacaoDaRequisicao = requisicao.SituacaoDaRequisicao,
                                TimeStamp = requisicao.TimeStamp,
                                Titulo = requisicao.Titulo
                            };
                return query;
            }
        }

        /// <summary>
        /// Builds a projection of item rows in the same way, leaving filtering to the callers.
        /// </summary>
        private IQueryable<RequisicaoDeCompraBO.Item> QueryItens {
            get {
                var query = from item in Db.GetTable<ItemDeRequisicaoDeCompraEntity>()
                            select new RequisicaoDeCompraBO.Item {
                                Aplicacao = item.Aplicacao,
                                Destino = item.Destino,
                                Id = item.Id,
                                IdItemDeEstoque = item.IdItemDeEstoque,
                                IdItemDeImobilizado = item.IdItemDeImobilizado,
                                IdRequisicaoDeCompra = item.IdRequisicaoDeCompra,
                                IdUnidadeDeMedida = item.IdUnidadeDeMedida,
                                NomeDoItem = item.NomeDoItem,
                                Observacoes = item.Observacoes,
                                Prioridade = item.Prioridade,
                                Quantidade = item.Quantidade,
                                Referencia = item.Referencia,
                                ReferenciaAlternativa = item.ReferenciaAlternativa,
                                TimeStamp = item.TimeStamp
                            };
                return query;
            }
        }

        /// <summary>
        /// Runs two queries, one for the headers and one for the items of the same ids. Ids with no
        /// matching row are skipped without error. A lookup returns an empty sequence for a missing
        /// key, so a requisition with no items gets an empty sequence rather than null.
        /// </summary>
        public List<RequisicaoDeCompraBO> ListaRequisicoes(IEnumerable<int> idsRequisicoes) {
            var requisicoes = QueryRequisicoes.Where(r => idsRequisicoes.Contains(r.Id)).ToList();
            var itens = QueryItens.Where(i => idsRequisicoes.Contains(i.IdRequisicaoDeCompra)).ToLookup(i=>i.IdRequisicaoDeCompra);
            foreach(var requisicao in requisicoes) {
                requisicao.AdicionaItens(itens[requisicao.Id]);
            }
            return requisicoes;
        }

        /// <summary>
        /// Resolves item ids to their parent requisitions and returns those requisitions with all
        /// of their items, not only the requested ones. For example, items 10 and 11 both in
        /// requisition 3 yield ids [3], and requisition 3 comes back with every item it holds.
        /// </summary>
        public List<RequisicaoDeCompraBO> ListaRequisicoesContendo(IEnumerable<int> idsItensDeRequisicoes) {
            var ids = QueryItens.Where(item=>idsItensDeRequisicoes.Contains(item.Id)).Select(item=>item.IdRequisicaoDeCompra); 
            // Distinct keeps a requisition from being listed twice when several of its items are
            // requested.
            var idsRequisicoes = ids.Distinct().ToList();
            var requisicoes = QueryRequisicoes.Where(r=> idsRequisicoes.Contains(r.Id)).ToList();
            var itens = QueryItens.Where(i => idsRequisicoes.Contains(i.IdRequisicaoDeCompra)).ToLookup(i=>i.IdRequisicaoDeCompra);
            foreach(var requisicao in requisicoes) {
                requisicao.AdicionaItens(itens[requisicao.Id]);
            }
            return requisicoes;

        }

        /// <summary>
        /// Returns null when the header is absent. The item query is handed to AdicionaItens
        /// without being materialized first.
        /// </summary>
        public RequisicaoDeCompraBO ConsultaRequisicao(int idRequisicao) {
            var requisicao = QueryRequisicoes.FirstOrDefault(r => r.Id == idRequisicao);
            if (requisicao == null) return null;
            var itens = QueryItens.Where(i => i.IdRequisicaoDeCompra == idRequisicao);
            requisicao.AdicionaItens(itens);
            return requisicao;
        }

        /// <summary>
        /// The header must be saved first. For a new requisition the Id is still 0 when salvaItens
        /// runs, so its stored-item lookup matches rows whose IdRequisicaoDeCompra is 0.
        /// </summary>
        public void SalvaRequisicao(RequisicaoDeCompraBO requisicao) {
            salvaRequisicao(requisicao);
            salvaItens(requisicao);
        }

        /// <summary>
        /// Each requisition is queued independently. If one throws, those already processed stay
        /// queued.
        /// </summary>
        public void SalvaRequisicoes(IEnumerable<RequisicaoDeCompraBO> requisicoes) {
            foreach (var requisicao in requisicoes) {
                this.SalvaRequisicao(requisicao);
            }
        }

        /// <summary>
        /// Throws when the id is not found. Only the header row is queued for deletion; its items
        /// are not touched here.
        /// </summary>
        public void ExcluiRequisicao(int idRequisicao) {
            var entity = Db.GetTable<RequisicaoDeCompraEntity>().Cast<RequisicaoDeCompraEntity>().Where(r => r.Id == idRequisicao).FirstOrDefault();
            if (entity == null) throw new Exception("Requisição não encontrada!");
            Db.GetTable<RequisicaoDeCompraEntity>().DeleteOnSubmit(entity);
        }

        #region private

        private void salvaRequisicao(RequisicaoDeCompraBO requisicao) {
            var requisicoes = Db.GetTable<RequisicaoDeCompraEntity>();
            // A zero Id marks a requisition that has no row yet.
            if (requisicao.Id == 0) {
                var entity = new RequisicaoDeCompraEntity();
                setRequisicaoEntity(entity);
                entity.PropertyChanged += requisicao.EntityChanged;
                requisicoes.InsertOnSubmit(entity);
            } else {
                var entity = (from n in requisicoes.Cast<RequisicaoDeCompraEntity>() where n.Id == requisicao.Id select n).FirstOrDefault();
                if (entity == null) throw new Exception(string.Format("Requisicao {0} não encontrada!", requisicao.Id));
                setRequisicaoEntity(entity);
                entity.PropertyChanged += requisicao.EntityChanged;
            }
            // Local function that captures requisicao. It copies Id as well, so a new entity
            // starts with Id 0.
            void setRequisicaoEntity(RequisicaoDeCompraEntity entity) {
                entity.Data = requisicao.Data;
                entity.Id = requisicao.Id;
                entity.IdCentroDeCusto = requisicao.IdCentroDeCusto;
                entity.IdEmpresa = requisicao.IdEmpresa;
                entity.IdUsuario = requisicao.IdUsuario;
                entity.IsCompraEncerradaManualmente = requisicao.IsCompraEncerradaManualmente;
                entity.NomeDoSolicitante = requisicao.NomeDoSolicitante;
                entity.SituacaoDaRequisicao = requisicao.SituacaoDaRequisicao;
                entity.Titulo = requisicao.Titulo;
                Copia(requisicao.TimeStamp, entity.TimeStamp);
            }
        }

        private void salvaItens(RequisicaoDeCompraBO requisicao) {
            var itens = Db.GetTable<ItemDeRequisicaoDeCompraEntity>();
            // Loads this requisition's stored items keyed by Id. Each matched item is removed from
            // the dictionary, so whatever is left at the end no longer exists in the BO.
            var dictItens = itens.Cast<ItemDeRequisicaoDeCompraEntity>().Where(i => i.IdRequisicaoDeCompra==requisicao.Id).ToDictionary(i => i.Id);
            foreach (var item in requisicao.Itens) {
                // A new item subscribes in both directions: the entity notifies the BO, and the BO
                // notifies the entity through BOChanged.
                if (item.Id == 0) {
                    var entity = new ItemDeRequisicaoDeCompraEntity();
                    setItemDeRequisicaoDeCompra(item, entity);
                    entity.PropertyChanged += item.EntityChanged;
                    item.PropertyChanged += entity.BOChanged;
                    itens.InsertOnSubmit(entity);
                } else {
                    // Throws when the Id is not among this requisition's stored items. This
                    // includes an item that belongs to another requisition, or one already matched
                    // earlier in the loop.
                    var entity = dictItens.ContainsKey(item.Id)?dictItens[item.Id]:null;
                    if (entity == null) throw new Exception("Item de requisição não encontrado!");
                    setItemDeRequisicaoDeCompra(item, entity);
                    dictItens.Remove(entity.Id);
                    entity.PropertyChanged+= item.EntityChanged;
                }
            }
            // Queues deletion of the stored items the BO no longer contains.
            if (dictItens.Any()) itens.DeleteAllOnSubmit(dictItens.Values);
        }

        /// <summary>
        /// Copies every field except Id. The parent link IdRequisicaoDeCompra is taken from the BO
        /// as it stands.
        /// </summary>
        private void setItemDeRequisicaoDeCompra(RequisicaoDeCompraBO.Item bo, ItemDeRequisicaoDeCompraEntity entity) {
            entity.Aplicacao = bo.Aplicacao;
            entity.Destino = bo.Destino;
            entity.IdItemDeEstoque = bo.IdItemDeEstoque;
            entity.IdItemDeImobilizado = bo.IdItemDeImobilizado;
            entity.IdRequisicaoDeCompra = bo.IdRequisicaoDeCompra;
            entity.IdUnidadeDeMedida = bo.IdUnidadeDeMedida;
            entity.NomeDoItem = bo.NomeDoItem;
            entity.Observacoes = bo.Observacoes;
            entity.Prioridade = bo.Prioridade;
            entity.Quantidade = bo.Quantidade;
            entity.Referencia = bo.Referencia;
            entity.ReferenciaAlternativa = bo.ReferenciaAlternativa;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }

        #endregion
    }
}
