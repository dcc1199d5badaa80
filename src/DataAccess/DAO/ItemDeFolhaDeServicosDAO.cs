/*
 * Reads ItemDeFolhaDeServicos rows by one or several IdFolhaDeServicos values and saves a batch of
 * items with one SubmitChanges.
 */
namespace DataAccess.DAO
{
    using System.Collections.Generic;
    using System.Data.Linq;
    using System.Linq;
    using Domain.entity;

    public partial class ItemDeFolhaDeServicosDAO : DAO<ItemDeFolhaDeServicos>
    {
        public List<ItemDeFolhaDeServicos> Lista(int idFolhaDeServicos)
        {
            IQueryable<ItemDeFolhaDeServicos> query = from item in db.GetTable<ItemDeFolhaDeServicos>() where item.IdFolhaDeServicos == idFolhaDeServicos select item;
            return join(query);
        }

        public List<ItemDeFolhaDeServicos> Lista(List<int> idsFolhas)
        {
            // Contains becomes an SQL IN list, so an empty idsFolhas returns no items.
            IQueryable<ItemDeFolhaDeServicos> query = from item in db.GetTable<ItemDeFolhaDeServicos>() where idsFolhas.Contains(item.IdFolhaDeServicos) select item;
            return join(query);
        }

        public void Salva(IEnumerable<ItemDeFolhaDeServicos> itens, int idNota)
        {
            // State and Id choose each item's action. REMOVED with Id 0 is skipped, REMOVED with
            // Id 7 is deleted, Id 0 otherwise is inserted under idNota, and any other item is
            // attached.
            foreach (ItemDeFolhaDeServicos item in itens)
            {
                // A removed item with Id 0 was never stored, so there is no row to delete.
                if (item.State == Infra.Type.State.REMOVED && item.Id == 0)
                    continue;
                if (item.State == Infra.Type.State.REMOVED)
                {
                    attach(item);
                    db.GetTable<ItemDeFolhaDeServicos>().DeleteOnSubmit(item);
                    continue;
                }
                if (item.Id == 0)
                {
                    // New items get their parent key here; existing items keep the key they have.
                    item.IdFolhaDeServicos = idNota;
                    db.GetTable<ItemDeFolhaDeServicos>().InsertOnSubmit(item);
                    continue;
                }
                attach(item);
            }
            // All queued inserts, deletes and updates go in this one submit, so nothing reaches
            // the database if the loop throws first.
            db.SubmitChanges();
        }
    }
}
