/*
 * Provides delivery (EntregaDeCompra) persistence over the LINQ to SQL context Db inherited from
 * RepositoryBase. ListaEntregasPorItemDeOrdem sums delivered quantities per purchase-order item.
 * ExcluiEntregasDaNota deletes a note's deliveries with raw SQL inside the context's transaction.
 * The Salva overloads copy business objects onto entities, either queuing inserts or changing
 * tracked entities. Those changes are only pending in Db until a later SubmitChanges on the same
 * context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.Compras;
using Domain.interfaces;
using System.Data.Linq.SqlClient;
using System.Data.Linq;
using System.Collections;
using DataTransfer.DTO;
using DataAccess.Context;
using DataAccess.Entity;
using Infra.util;
using Domain.entity;

namespace DataAccess.Repository
{
    public class EntregaDeCompraRepository : RepositoryBase, IEntregaDeCompraRepository
    {
        public List<TotalEntreguePorItemDeOrdemDeCompraDTO> ListaEntregasPorItemDeOrdem(IEnumerable<int> idsItensDeOrdens)
        {
            var queryEntregas = Db.GetTable<EntregaDeCompraEntity>();
            var queryItensDeOrdem = Db.GetTable<ItemDeOrdemDeCompraEntity>();

            // The inner join and grouping mean items with no delivery rows are left out of the
            // result. For example, item 7 with Quantidade 10 and deliveries of 3 and 4 yields
            // QuantidadePedida 10 and QuantidadeEntregue 7.
            var totalEntregueQuery = from entrega in queryEntregas
                                     join item in queryItensDeOrdem
                                           on entrega.IdItemDeOrdemDeCompra equals item.Id
                                     where idsItensDeOrdens.Contains(entrega.IdItemDeOrdemDeCompra)
                                     group entrega by new { item.Id,
                                                            item.Quantidade }
                               into grupo
                                     select new TotalEntreguePorItemDeOrdemDeCompraDTO()
                                     {
                                        IdItemDeOrdem = grupo.Key.Id
                                        , QuantidadePedida = grupo.Key.Quantidade
                                        , QuantidadeEntregue = grupo.Sum(e => e.Quantidade)
                                     };

            return totalEntregueQuery.ToList();
        }


        public void ExcluiEntregasDaNota(int idNota)
        {
            var cmd = Db.Connection.CreateCommand();
            // Using Db.Transaction keeps this delete in the same transaction as the context's
            // other work.
            cmd.Transaction = Db.Transaction;
            // Deletes only EntregaDeCompra rows whose ItemDeNotaFiscalDeFornecedor belongs to note
            // @idNota.
            cmd.CommandText =
                @"delete EntregaDeCompra from EntregaDeCompra inner join ItemDeNotaFiscalDeFornecedor on ItemDeNotaFiscalDeFornecedor.id = EntregaDeCompra.idItemDeNotaFiscalDeFornecedor and ItemDeNotaFiscalDeFornecedor.idNota = @idNota";
            cmd.AddParameter("@idNota", idNota);

            cmd.ExecuteNonQuery();
        }

        public void Salva(EntregaDeCompraBO entrega)
        {
            
            // Id 0 marks a delivery that has not been stored yet.
            if (entrega.Id == 0) //novo
            {
                var entity = new EntregaDeCompraEntity();
                adapta(entrega, entity);
                // Subscribing the BO's EntityChanged lets the BO hear later property changes on
                // the entity, including those made when the insert is submitted.
                entity.PropertyChanged += entrega.EntityChanged;
                Db.GetTable<EntregaDeCompraEntity>().InsertOnSubmit(entity);
            }
            else
            {
                // On the update path, the entity is loaded by Id, and a missing Id throws instead
                // of inserting.
                var entity = Db.GetTable<EntregaDeCompraEntity>().Cast<EntregaDeCompraEntity>().Where(e => e.Id == entrega.Id).FirstOrDefault();

                if (entity == null)
                    throw new Exception("Entrega não encotrada!");

                adapta(entrega, entity);
                entity.PropertyChanged += entrega.EntityChanged;
            }


        }

        public void Salva(IEnumerable<EntregaDeCompraBO> entregas)
        {
            // Each entry goes through the single-entity Salva, so a missing Id throws partway
            // through and leaves earlier entries pending in Db.
            foreach(var entrega in entregas)
            {
                Salva(entrega);
            }
        }


        private void adapta(EntregaDeCompraBO bo, EntregaDeCompraEntity entity)
        {
            entity.IdItemDeNotaFiscalDeFornecedor = bo.IdItemDeNotaFiscalDeFornecedor;
            entity.IdItemDeOrdemDeCompra = bo.IdItemDeOrdemDeCompra;
            entity.PrecoUnitario = bo.PrecoUnitario;
            entity.Quantidade = bo.Quantidade;
            // The timestamp is handed to Copia together with the entity's TimeStamp instead of
            // being assigned.
            Copia(bo.TimeStamp, entity.TimeStamp);
        }


    }
}
