/*
 * Keeps material requisitions, their items and their linked service orders in step between the
 * business objects and the database tables reached through Db. Reads go through three query
 * properties that project table rows into BOs, and ConsultaRequisicao puts a requisition together
 * from them. SalvaRequisicao queues the header, then the items, then the service orders as
 * inserts, updates or deletes, but never submits them itself. Approving, closing, reopening and
 * deleting each load one row, check its Situacao and submit at once. Situacao moves only from any
 * state other than "Aprovada" or "Encerrada" to "Aprovada", from "Aprovada" to "Encerrada", and
 * back again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.interfaces;
using Domain.Estoques;
using Domain.entity;

namespace DataAccess.Repository {
    public class RequisicaoDeMaterialRepository : RepositoryBase,
                                                  IRequisicaoDeMaterialRepository {

        #region queries de BOs
        /// <summary>
        /// Each access builds a new deferred query, so a Where or FirstOrDefault added by the
        /// caller is combined with this projection before anything runs.
        /// </summary>
        public IQueryable<RequisicaoDeMaterialBO> QueryRequisicoes {
            get {
                return from requisicao in Db.GetTable<RequisicaoDeMaterialEntity>() select
                           new RequisicaoDeMaterialBO {
                               DataDeEmissao    = requisicao.DataDeEmissao,
                               Id               = requisicao.Id,
                               IdAnoAgricola    = requisicao.IdAnoAgricola,
                               IdAprovador      = requisicao.IdAprovador,
                               IdCentroDeCusto  = requisicao.IdCentroDeCusto,
                               IdLocalDeArmazenagem = requisicao.IdLocalDeArmazenagem,
                               NomeRequisitante = requisicao.NomeRequisitante,
                               Observacao       = requisicao.Observacao,
                               Origem           = requisicao.Origem,
                               Situacao         = requisicao.Situacao,
                               TimeStamp        = requisicao.TimeStamp
                           };
            }
        }

        /// <summary>
        /// Returns every item row in the table; callers narrow it by IdRequisicaoDeMaterial, as
        /// ConsultaRequisicao does.
        /// </summary>
        public IQueryable<RequisicaoDeMaterialBO.Item> QueryItens {
            get {
                return from item in Db.GetTable<ItemDeRequisicaoDeMaterialEntity>() select
                           new RequisicaoDeMaterialBO.Item {
                               Destino               = item.Destino,
                               Especialidade         = item.Especialidade,
                               Id                    = item.Id,
                               IdContaDebito         = item.IdContaDebito,
                               IdItemDeEstoque       = item.IdItemDeEstoque,
                               IdItemDeImobilizado   = item.IdItemDeImobilizado,
                               IdRequisicaoDeMaterial = item.IdRequisicaoDeMaterial,
                               IdUnidadeDeMedida     = item.IdUnidadeDeMedida,
                               LeituraHorimetro      = item.LeituraHorimetro,
                               NumeroDoLote          = item.NumeroDoLote,
                               Quantidade            = item.Quantidade,
                               TimeStamp             = item.TimeStamp
                           };
            }
        }

        /// <summary>
        /// Service order links are returned in the same way and are also filtered by requisition
        /// Id.
        /// </summary>
        public IQueryable<RequisicaoDeMaterialBO.Ordem> QueryOrdens {
            get {
                return from ordem in Db.GetTable<OrdemDeServicoDeRequisicaoDeMaterialEntity>() select
                           new RequisicaoDeMaterialBO.Ordem {
                               Id                 = ordem.Id,
                               IdOrdemDeServico   = ordem.IdOrdemDeServico,
                               IdRequisicaoDeMaterial = ordem.IdRequisicaoDeMaterial,
                               TimeStamp          = ordem.TimeStamp
                           };
            }
        }

        #endregion

        #region IRequisicaoDeMaterialRepository Members
        /// <summary>
        /// Returns null for an unknown Id. Otherwise the header BO receives only the items and
        /// orders whose IdRequisicaoDeMaterial matches idRequisicao.
        /// </summary>
        public RequisicaoDeMaterialBO ConsultaRequisicao(int idRequisicao) {
            var bo = QueryRequisicoes.FirstOrDefault(r => r.Id == idRequisicao);
            if(bo == null) return null;
            bo.AdicionaItens(QueryItens
                .Where(i => i.IdRequisicaoDeMaterial == idRequisicao));
            bo.AdicionaOrdens(QueryOrdens
                .Where(i => i.IdRequisicaoDeMaterial == idRequisicao));
            return bo;
        }

        /// <summary>
        /// The header is handled first, so that salvaItens and salvaOrdens see requisicao.Id.
        /// Nothing here calls SubmitChanges, so the queued changes reach the database only when the
        /// same context is submitted later.
        /// </summary>
        public void SalvaRequisicao(RequisicaoDeMaterialBO requisicao) {
            salvaRequisicao(requisicao);
            salvaItens(requisicao);
            // Service orders are synchronised only for this exact Origem text. For any other
            // origin, existing order rows are neither updated nor deleted.
            if(requisicao.Origem == "Ordem de Serviço") salvaOrdens(requisicao);
        }

        /// <summary>
        /// Any Situacao other than "Encerrada" or "Aprovada", including null, can be approved. The
        /// approver and the new state are written together in one submit.
        /// </summary>
        public void AprovaRequisicao(int idRequisicao, int idAprovador) {
            var entity = Db.GetTable<RequisicaoDeMaterialEntity>().Cast<RequisicaoDeMaterialEntity>().
                Where(r => r.Id == idRequisicao).FirstOrDefault();
            if (entity == null) throw new Exception("Requisição não encontrada!");
            if (entity.Situacao == "Encerrada") throw new Exception("Requisição encerrada!");
            if (entity.Situacao == "Aprovada") throw new Exception("Requisição já aprovada!");

            entity.IdAprovador = idAprovador;
            entity.Situacao = "Aprovada";

            Db.SubmitChanges();
        }

        /// <summary>
        /// Only an approved requisition can be closed. A closed one gets its own error message
        /// before the general not-approved check.
        /// </summary>
        public void EncerraRequisicao(int idRequisicao) {
            var entity = Db.GetTable<RequisicaoDeMaterialEntity>().Cast<RequisicaoDeMaterialEntity>().
                Where(r => r.Id == idRequisicao).FirstOrDefault();
            if (entity == null) throw new Exception("Requisição não encontrada!");
            if (entity.Situacao == "Encerrada") throw new Exception("Requisição já encerrada!");
            if (entity.Situacao != "Aprovada") throw new Exception("Requisição ainda não aprovada!");

            entity.Situacao = "Encerrada";

            Db.SubmitChanges();
        }

        /// <summary>
        /// Reopening always returns the requisition to "Aprovada", because only approved
        /// requisitions can be closed.
        /// </summary>
        public void ReabreRequisicao(int idRequisicao) {
            var entity = Db.GetTable<RequisicaoDeMaterialEntity>().Cast<RequisicaoDeMaterialEntity>().
                Where(r => r.Id == idRequisicao).FirstOrDefault();
            if (entity == null) throw new Exception("Requisição não encontrada!");
            if (entity.Situacao != "Encerrada") throw new Exception("Requisição não encerrada!");

            entity.Situacao = "Aprovada";

            Db.SubmitChanges();
        }

        /// <summary>
        /// The not-found exception raised inside the try also reaches the catch, but it has no
        /// "_FK" in its text, so it is rethrown unchanged.
        /// </summary>
        public void ExcluiRequisicao(int idRequisicao) {
            try {
                var entity = Db.GetTable<RequisicaoDeMaterialEntity>().Cast<RequisicaoDeMaterialEntity>().
                         Where(r => r.Id == idRequisicao).FirstOrDefault();
                if (entity == null) throw new Exception(string.Format("Requisição {0} não encontrada!", idRequisicao));

                Db.GetTable<RequisicaoDeMaterialEntity>().DeleteOnSubmit(entity);

                Db.SubmitChanges();
            } catch (Exception e) {
                // A failing delete is recognised as a foreign key conflict only by "_FK" appearing
                // anywhere in the message, compared case-insensitively through ToUpper. Any other
                // error is rethrown with its original stack.
                if (e.Message.ToUpper().Contains("_FK")) throw new Exception(
                    "A requisição possui histórico. Exclusão não permitida!");
                throw;
            }
        }

        /// <summary>
        /// Ids with no matching row are ignored. An empty sequence deletes nothing, but
        /// SubmitChanges is still called.
        /// </summary>
        public void ExcluiMovimentos(IEnumerable<int> idsMovimentos) {
            var table = this.Db.GetTable<MovimentoDeEstoque>();

            // ToList loads the matching rows first, because DeleteAllOnSubmit needs the entity
            // instances.
            var movimentos = table.Where(movimento => idsMovimentos.Contains(movimento.Id)).
                             ToList();
            
            table.DeleteAllOnSubmit(movimentos);
            this.Db.SubmitChanges();
        }
        #endregion

        #region métodos auxiliares
        /// <summary>
        /// Id 0 marks a new requisition, which is queued for insert. Any other Id must already
        /// exist, or an exception is thrown before anything is changed.
        /// </summary>
        private void salvaRequisicao(RequisicaoDeMaterialBO requisicao) {
            if(requisicao.Id == 0) {
                var entity = new RequisicaoDeMaterialEntity();
                adapta(requisicao, entity);

                Db.GetTable<RequisicaoDeMaterialEntity>().
                    InsertOnSubmit(entity);

                // From here on, property changes raised by the entity are passed to the BO's
                // EntityChanged handler.
                entity.PropertyChanged +=
                    new System.ComponentModel.PropertyChangedEventHandler(requisicao.EntityChanged);
            } else {
                var entity = Db.GetTable<RequisicaoDeMaterialEntity>().Cast<RequisicaoDeMaterialEntity>().
                         Where(r => r.Id == requisicao.Id).FirstOrDefault();
                if (entity == null) throw new Exception("Requisição não encontrada!");
                adapta(requisicao, entity);

                entity.PropertyChanged +=
                    new System.ComponentModel.PropertyChangedEventHandler(requisicao.EntityChanged);
            }
        }

        /// <summary>
        /// Synchronises the BO's item list with the rows stored for the requisition. For example,
        /// with stored items 5, 6 and 7 and BO items 5, 7 and one with Id 0: the new item is
        /// inserted, 5 and 7 are updated, and 6 is queued for deletion.
        /// </summary>
        private void salvaItens(RequisicaoDeMaterialBO requisicao) {
            var table = Db.GetTable<ItemDeRequisicaoDeMaterialEntity>();
            // Keyed by Id so that each stored row can be matched once and removed. Whatever is
            // left at the end is treated as deleted by the user.
            var dbItens = table.
                Where(p => p.IdRequisicaoDeMaterial == requisicao.Id).ToDictionary(p => p.Id);

            foreach(var item in requisicao.Itens) {
                if(item.Id == 0) {
                    // A new item takes the requisition's current Id before it is copied to its
                    // entity.
                    item.IdRequisicaoDeMaterial = requisicao.Id;

                    var entity = new ItemDeRequisicaoDeMaterialEntity();
                    adapta(item, entity);

                    // Links both ways: entity changes go to the item's EntityChanged, and item
                    // changes go to the entity's BOChanged.
                    entity.PropertyChanged += 
                        new System.ComponentModel.PropertyChangedEventHandler(item.EntityChanged);
                    item.PropertyChanged += 
                        new System.ComponentModel.PropertyChangedEventHandler(entity.BOChanged);

                    table.InsertOnSubmit(entity);
                } else {
                    // An Id that is not among this requisition's stored rows is rejected. This
                    // includes an Id already matched earlier in the loop, so a duplicate Id in the
                    // BO list also fails.
                    if(!dbItens.ContainsKey(item.Id)) throw new Exception(
                        string.Format("Item de requisição {0} não encontrado!", item.Id));
                    var entity = dbItens[item.Id];
                    adapta(item, entity);

                    entity.PropertyChanged +=
                        new System.ComponentModel.PropertyChangedEventHandler(item.EntityChanged);
                    item.PropertyChanged +=
                        new System.ComponentModel.PropertyChangedEventHandler(entity.BOChanged);

                    // Removing the matched row keeps it out of the deletion set at the end.
                    dbItens.Remove(item.Id);
                }
            }

            if(dbItens.Any()) table.DeleteAllOnSubmit(dbItens.Values);
        }

        /// <summary>
        /// Follows the same insert, update and delete-leftovers rule as salvaItens, applied to the
        /// service order links.
        /// </summary>
        private void salvaOrdens(RequisicaoDeMaterialBO requisicao) {
            var table = Db.GetTable<OrdemDeServicoDeRequisicaoDeMaterialEntity>();
            var dbOrdens = table.
                Where(p => p.IdRequisicaoDeMaterial == requisicao.Id).ToDictionary(p => p.Id);

            foreach(var ordem in requisicao.Ordens) {
                if(ordem.Id == 0) {
                    ordem.IdRequisicaoDeMaterial = requisicao.Id;

                    var entity = new OrdemDeServicoDeRequisicaoDeMaterialEntity();
                    adapta(ordem, entity);

                    entity.PropertyChanged +=
                        new System.ComponentModel.PropertyChangedEventHandler(ordem.EntityChanged);
                    ordem.PropertyChanged +=
                        new System.ComponentModel.PropertyChangedEventHandler(entity.BOChanged);

                    table.InsertOnSubmit(entity);
                } else {
                    // The message shows IdOrdemDeServico, not the link's own Id, which is the key
                    // the lookup actually failed on.
                    if(!dbOrdens.ContainsKey(ordem.Id)) throw new Exception(
                        string.Format("Ordem de serviço {0} não encontrada!", ordem.IdOrdemDeServico));
                    var entity = dbOrdens[ordem.Id];
                    adapta(ordem, entity);

                    entity.PropertyChanged +=
                        new System.ComponentModel.PropertyChangedEventHandler(ordem.EntityChanged);
                    ordem.PropertyChanged +=
                        new System.ComponentModel.PropertyChangedEventHandler(entity.BOChanged);

                    dbOrdens.Remove(ordem.Id);
                }
            }

            if(dbOrdens.Any()) table.DeleteAllOnSubmit(dbOrdens.Values);
        }

        /// <summary>
        /// Copies every header field except Id, so the entity keeps its own key. TimeStamp goes
        /// through Copia instead of a plain assignment.
        /// </summary>
        private void adapta(RequisicaoDeMaterialBO bo, RequisicaoDeMaterialEntity entity) {
            entity.DataDeEmissao    = bo.DataDeEmissao;
            entity.IdAnoAgricola    = bo.IdAnoAgricola;
            entity.IdAprovador      = bo.IdAprovador;
            entity.IdCentroDeCusto  = bo.IdCentroDeCusto;
            entity.IdLocalDeArmazenagem = bo.IdLocalDeArmazenagem;
            entity.NomeRequisitante = bo.NomeRequisitante;
            entity.Observacao       = bo.Observacao;
            entity.Origem           = bo.Origem;
            entity.Situacao         = bo.Situacao;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }

        /// <summary>
        /// Also copies IdRequisicaoDeMaterial, so an item can be moved to another requisition just
        /// by changing that value on the BO.
        /// </summary>
        private void adapta(RequisicaoDeMaterialBO.Item bo, ItemDeRequisicaoDeMaterialEntity entity) {
            entity.Destino               = bo.Destino;
            entity.Especialidade         = bo.Especialidade;
            entity.IdContaDebito         = bo.IdContaDebito;
            entity.IdItemDeEstoque       = bo.IdItemDeEstoque;
            entity.IdItemDeImobilizado   = bo.IdItemDeImobilizado;
            entity.IdRequisicaoDeMaterial = bo.IdRequisicaoDeMaterial;
            entity.IdUnidadeDeMedida     = bo.IdUnidadeDeMedida;
            entity.LeituraHorimetro      = bo.LeituraHorimetro;
            entity.NumeroDoLote          = bo.NumeroDoLote;
            entity.Quantidade            = bo.Quantidade;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }

        /// <summary>
        /// Only the two foreign keys and TimeStamp are copied; the link's Id stays as it is on the
        /// entity.
        /// </summary>
        private void adapta(RequisicaoDeMaterialBO.Ordem bo, OrdemDeServicoDeRequisicaoDeMaterialEntity entity) {
            entity.IdOrdemDeServico   = bo.IdOrdemDeServico;
            entity.IdRequisicaoDeMaterial = bo.IdRequisicaoDeMaterial;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
        #endregion

    }
}
