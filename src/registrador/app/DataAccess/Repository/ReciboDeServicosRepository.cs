/*
 * Loads and saves service receipts and their items through the data context, mapping between the
 * receipt business object and two entity tables. Reads project the receipt table into business
 * objects and then attach each receipt's items, ordered by item Id, through AdicionaItens.
 * SalvaRecibo writes the receipt first and then brings its item rows in line with the object: new
 * items are inserted, matched ones are overwritten, and rows the object no longer holds are
 * deleted. Inserts, updates and deletions are only queued on the context here.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Infra.Helper;
using Domain.interfaces;
using Domain.types;
using DataAccess.Context;
using Domain.entity;
using DataAccess.Entity;
using Domain.Servicos;
 
namespace DataAccess.Repository
{
    public partial class ReciboDeServicosRepository: RepositoryBase, IReciboDeServicosRepository
    {
        /// <summary>
        /// Projects the receipt table into business objects without items. Callers can keep
        /// composing the query, and it runs only when enumerated.
        /// </summary>
        public IQueryable<ReciboDeServicosBO> QueryRecibos
        {
            get
            {
                return Db.GetTable<ReciboDeServicosEntity>().Select(recibo => new ReciboDeServicosBO
                {
                    DataDeEmissao = recibo.DataDeEmissao,
                    DataDeVencimento = recibo.DataDeVencimento,
                    Id = recibo.Id,
                    IdCliente = recibo.IdCliente,
                    IdEmpresa = recibo.IdEmpresa,
                    Observacoes = recibo.Observacoes,
                    TimeStamp = recibo.TimeStamp,
                    ValorDoDesconto = recibo.ValorDoDesconto, 
                });
            }
        }

        public List<ReciboDeServicosBO> ListaRecibos(IEnumerable<int> idsRecibos)
        {
            // Keeps only the given ids, so an empty id list matches no receipts.
            var recibos = QueryRecibos.Where(recibo => idsRecibos.Contains(recibo.Id));
            var listaRecibos = recibos.ToList();
            // When no receipt matches, the item query is skipped and the empty list is returned.
            if (!recibos.Any())
                return listaRecibos;

            var itens = QueryItens.Where(item => idsRecibos.Contains(item.IdRecibo));
            // Items are grouped by receipt id once, so the loop below needs no further queries. A
            // lookup gives an empty sequence for a missing key, so a receipt with no items gets an
            // empty list.
            var itensPorRecibos = itens.ToLookup(i => i.IdRecibo);
            foreach (var recibo in listaRecibos)
            {
                // Items are added ordered by Id; for example, ids 7, 3, 5 arrive as 3, 5, 7.
                recibo.AdicionaItens(itensPorRecibos[recibo.Id].OrderBy(i => i.Id).ToList());
            }
            return listaRecibos;
        }

        public ReciboDeServicosBO ConsultaRecibo(int idRecibo)
        {
            var recibo = QueryRecibos.FirstOrDefault(r => r.Id == idRecibo);
            // An unknown id returns null without querying any items.
            if (recibo == null)
                return null;
            // Unlike ListaRecibos, the ordered item query is passed on without ToList.
            recibo.AdicionaItens(QueryItens.Where(i => i.IdRecibo == idRecibo).OrderBy(i => i.Id));
            return recibo;
        }

        public void SalvaRecibo(ReciboDeServicosBO recibo)
        {
            // The receipt goes first, and salvaItens then uses recibo.Id to find its existing item
            // rows.
            salvaRecibo(recibo);
            salvaItens(recibo);
        }

        public void SalvaRecibos(IEnumerable<ReciboDeServicosBO> recibos)
        {
            // Receipts are saved in turn. An exception for one stops the loop, and the receipts
            // already handled stay queued on the context.
            foreach (var recibo in recibos)
            {
                SalvaRecibo(recibo);
            }
        }

        public void ExcluiRecibo(int idRecibo)
        {
            var dbRecibos = Db.GetTable<ReciboDeServicosEntity>();
            var recibo = dbRecibos.Cast<ReciboDeServicosEntity>().Where(r => r.Id == idRecibo).FirstOrDefault();
            // An unknown id throws; otherwise the row is only marked for deletion.
            if (recibo == null)
                throw new Exception("Recibo não encontrado!");
            dbRecibos.DeleteOnSubmit(recibo);
        }

        private void salvaRecibo(ReciboDeServicosBO recibo)
        {
            var dbRecibos = Db.GetTable<ReciboDeServicosEntity>();
            // Id 0 marks a new receipt, which gets a fresh entity queued for insert. Any other id
            // must match an existing row, or an exception is thrown.
            if (recibo.Id == 0)
            {
                var entity = new ReciboDeServicosEntity();
                adapta(recibo, entity);
                dbRecibos.InsertOnSubmit(entity);
                // Subscribes the business object's handler to the entity, so later property
                // changes on the entity reach the object.
                entity.PropertyChanged += recibo.EntityChanged;
            }
            else
            {
                var entity = dbRecibos.Cast<ReciboDeServicosEntity>().Where(r => r.Id == recibo.Id).FirstOrDefault();
                if (entity == null)
                    throw new Exception("Recibo não encontrado!");
                adapta(recibo, entity);
                entity.PropertyChanged += recibo.EntityChanged;
            }
        }

        private void salvaItens(ReciboDeServicosBO recibo)
        {
            var dbitens = Db.GetTable<ItemDeReciboDeServicosEntity>();
             // Holds the receipt's existing item rows keyed by Id. A new receipt has none, so any
             // of its items with a nonzero Id throws below.
             var dbitensPorId = recibo.Id == 0 ? new Dictionary<int,ItemDeReciboDeServicosEntity>() : 
                                               dbitens.Where(p => p.IdRecibo == recibo.Id).ToDictionary(p => p.Id);

            foreach (var item in recibo.Itens)
            {
                // An item with Id 0 becomes a new row and is wired both ways: entity changes reach
                // the item, and item changes reach the entity.
                if (item.Id == 0)
                {
                    var entity = new ItemDeReciboDeServicosEntity();
                    adapta(item, entity);
                    entity.PropertyChanged += item.EntityChanged;
                    item.PropertyChanged += entity.BOChanged;
                    dbitens.InsertOnSubmit(entity);
                }
                else
                {
                    // An item Id that is not among this receipt's rows throws, including an Id
                    // that belongs to another receipt.
                    if(!dbitensPorId.ContainsKey(item.Id))
                        throw new Exception($"Item {item.Id} não encontrado!");
                        var itemEntity = dbitensPorId[item.Id];
                        adapta(item, itemEntity);
                        itemEntity.PropertyChanged += item.EntityChanged;
                        item.PropertyChanged += itemEntity.BOChanged;
                        // Removing each matched row leaves only the rows the object no longer
                        // holds.
                        dbitensPorId.Remove(item.Id);
                }
            }
            // For example, with rows 1, 2 and 3 and items 1, 3 and a new one, rows 1 and 3 are
            // overwritten and the new item is inserted. Row 2 is still in the dictionary, so it is
            // deleted.
            if (dbitensPorId.Any())
                dbitens.DeleteAllOnSubmit(dbitensPorId.Values);
        }
 
        /// <summary>
        /// Copies every mapped field, Id included, and copies the timestamp bytes into the entity's
        /// existing array through Copia.
        /// </summary>
        private void adapta(ReciboDeServicosBO recibo, ReciboDeServicosEntity entity)
        {
            entity.Id = recibo.Id;
            entity.DataDeEmissao = recibo.DataDeEmissao;
            entity.DataDeVencimento = recibo.DataDeVencimento;
            entity.IdCliente = recibo.IdCliente;
            entity.IdEmpresa = recibo.IdEmpresa;
            entity.Observacoes = recibo.Observacoes;
            entity.ValorDoDesconto = recibo.ValorDoDesconto;
            Copia(recibo.TimeStamp, entity.TimeStamp);
        }
        /// <summary>
        /// IdRecibo is taken from the item itself, not from the receipt being saved.
        /// </summary>
        private void adapta(ReciboDeServicosBO.Item item, ItemDeReciboDeServicosEntity entity)
        {
            entity.Descricao = item.Descricao;
            entity.Id = item.Id;
            entity.IdContaCredito = item.IdContaCredito;
            entity.IdUnidadeDeNegocio = item.IdUnidadeDeNegocio;
            entity.IdRecibo = item.IdRecibo;
            entity.Valor = item.Valor;
            Copia(item.TimeStamp, entity.TimeStamp);
        }
    }
}
