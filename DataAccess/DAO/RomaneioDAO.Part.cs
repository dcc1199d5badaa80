/*
 * Loads weighing tickets ordered by id, copying onto each the stock item's name and, when there is
 * one, the producer's name.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.DAO
{
    public partial class RomaneioDAO
    {
        /// <summary>Loads the weighing tickets with the names of their producer (a company, Empresa) and of their product (ItemDeEstoque).</summary>
        private List<Romaneio> montaRomaneios(IQueryable<Romaneio> romaneios)
        {
            // The stock item join is inner, so a ticket without a matching item is dropped. The
            // producer join is left, so a ticket with IdProdutor null or unmatched stays, with a
            // null producer name.
            var rows = (from romaneio in romaneios
                        join item in db.GetTable<ItemDeEstoqueEntity>() on romaneio.IdItemDeEstoque equals item.Id
                        join produtor in db.GetTable<EmpresaEntity>() on romaneio.IdProdutor equals (int?)produtor.Id into produtores
                        from produtor in produtores.DefaultIfEmpty()
                        orderby romaneio.Id
                        select new { romaneio, NomeDoItem = item.Nome, NomeDoProdutor = produtor == null ? null : produtor.Nome }).ToList();
            foreach (var row in rows)
            {
                row.romaneio.NomeDoItemDeEstoque = row.NomeDoItem;
                row.romaneio.NomeDoProdutor = row.NomeDoProdutor;
            }
            return rows.Select(row => row.romaneio).ToList();
        }
    }
}
