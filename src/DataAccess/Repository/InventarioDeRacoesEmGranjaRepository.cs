/*
 * Reads and stages writes for farm feed inventories. An inventory's items are stock movements
 * whose Origem is "ConsumoDeRacao", and IdOrigem links each one to its inventory. Consulta loads
 * the header through QueryInventarios and then attaches its items. Salva and Exclui only stage an
 * insert, update or delete on the table, so nothing is stored until the shared context submits.
 * After Salva, the business object listens to PropertyChanged on the entity it was copied into.
 */
using System;
using System.Data.Linq;
using System.Linq;
using DataAccess.Entity;
using Domain.entity;
using Domain.interfaces;
using Domain.Racoes;

namespace DataAccess.Repository
{
    public partial class InventarioDeRacoesEmGranjaRepository : RepositoryBase, IInventarioDeRacoesEmGranjaRepository
    {
        /// <summary>
        /// Only consumption movements count as items, and IdOrigem is mapped to IdInventario so
        /// items can be filtered by inventory.
        /// </summary>
        public IQueryable<InventarioDeRacoesEmGranjaBO.Item> QueryItens =>
            from movimento in Db.GetTable<MovimentoDeEstoque>()
            where movimento.Origem == "ConsumoDeRacao"
            select new InventarioDeRacoesEmGranjaBO.Item
            {
                Consumo = movimento.Quantidade,
                Id = movimento.Id,
                IdInventario = movimento.IdOrigem,
                IdItemDeEstoque = movimento.IdItem,
                TimeStamp = movimento.TimeStamp,
                Valor = movimento.Valor
            };

        public InventarioDeRacoesEmGranjaBO Consulta(int idInventario)
        {
            var inventario =
                QueryInventarios.FirstOrDefault(i => i.Id == idInventario);
            // An unknown id returns null, and the item query is never built.
            if (inventario == null) return null;
            inventario.AdicionaItens(QueryItens.Where(i => i.IdInventario == idInventario));
            return inventario;
        }

        public void Salva(InventarioDeRacoesEmGranjaBO inventario)
        {
            Table<InventarioDeRacoesEmGranjaEntity> tabelaInventario = Db.GetTable<InventarioDeRacoesEmGranjaEntity>();
            // An Id of 0 marks an inventory that has not been stored yet, so a new entity is
            // created rather than looked up.
            if (inventario.Id == 0)
            {
                InventarioDeRacoesEmGranjaEntity newEntity = new InventarioDeRacoesEmGranjaEntity();
                PreencheEntidade(inventario, newEntity);
                // Subscribing after PreencheEntidade means the copy's own assignments do not
                // notify the business object, only later changes do.
                newEntity.PropertyChanged += inventario.EntityChanged;
                tabelaInventario.InsertOnSubmit(newEntity);
            }
            else
            {
                InventarioDeRacoesEmGranjaEntity oldEntity =
                    tabelaInventario.Cast<InventarioDeRacoesEmGranjaEntity>()
                        .Where(i => i.Id == inventario.Id).FirstOrDefault();
                // Saving an existing id that has no row throws instead of falling back to an
                // insert.
                if(oldEntity==null) throw new Exception("Inventário não encontrado!"); 
                PreencheEntidade(inventario, oldEntity);
                oldEntity.PropertyChanged += inventario.EntityChanged;
            }
        }

        public void Exclui(int idInventario)
        {
            Table<InventarioDeRacoesEmGranjaEntity> tabelaInventario = Db.GetTable<InventarioDeRacoesEmGranjaEntity>();
            InventarioDeRacoesEmGranjaEntity entity =
                tabelaInventario.Cast<InventarioDeRacoesEmGranjaEntity>()
                    .Where(i => i.Id == idInventario).FirstOrDefault();
            if(entity==null) throw new Exception("Inventário não encontrado!");
            // Only the inventory row is staged for deletion, and its consumption movements are
            // left untouched here.
            tabelaInventario.DeleteOnSubmit(entity);
        }

        /// <summary>
        /// Copies header fields only, and items are not written by this method.
        /// </summary>
        private void PreencheEntidade(InventarioDeRacoesEmGranjaBO bo, InventarioDeRacoesEmGranjaEntity entity)
        {
            Copia(bo.TimeStamp, entity.TimeStamp);
            entity.Ano = bo.Ano;
            entity.IdAnoAgricola = bo.IdAnoAgricola;
            entity.IdGranja = bo.IdGranja;
            entity.IdLocalDeArmazenagem = bo.IdLocalDeArmazenagem;
            entity.Mes = bo.Mes;
        }
    }
}
