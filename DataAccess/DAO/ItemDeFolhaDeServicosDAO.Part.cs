/*
 * Loads service-sheet items with left joins to units and customers, copies the unit abbreviation
 * and customer name onto each item, and returns the items ordered by sheet id and then item id.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.DAO
{
    public partial class ItemDeFolhaDeServicosDAO
    {
        /// <summary>Loads the items of service sheets with their unit's abbreviation and their customer's name.</summary>
        private List<ItemDeFolhaDeServicos> join(IQueryable<ItemDeFolhaDeServicos> itens)
        {
            var rows = (from item in itens
                        join unidade in db.GetTable<UnidadeDeMedidaEntity>() on item.IdUnidadeDeMedida equals (int?)unidade.Id into unidades
                        from unidade in unidades.DefaultIfEmpty()
                        join cliente in db.GetTable<ClienteFornecedorEntity>() on item.IdCliente equals (int?)cliente.Id into clientes
                        from cliente in clientes.DefaultIfEmpty()
                        orderby item.IdFolhaDeServicos, item.Id
                        select new { item, Unidade = unidade == null ? null : unidade.Abreviatura, Cliente = cliente == null ? null : cliente.Nome }).ToList();
            foreach (var row in rows)
            {
                row.item.NomeDaUnidade = row.Unidade;
                row.item.NomeDoCliente = row.Cliente;
            }
            return rows.Select(row => row.item).ToList();
        }
    }
}
