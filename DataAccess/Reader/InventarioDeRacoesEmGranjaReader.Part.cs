/*
 * Projects the monthly feed inventories with their farm's name, with no filter or order.
 */
using System.Linq;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader {
    public partial class InventarioDeRacoesEmGranjaReader {
        /// <summary>The monthly feed inventories, each with its farm's name (items are read apart).</summary>
        private IQueryable<InventarioDeRacoesEmGranjaDTO> QueryInventarios =>
            from inventario in Db.GetTable<Entity.InventarioDeRacoesEmGranjaEntity>()
            join granja in Db.GetTable<Granja>() on inventario.IdGranja equals granja.Id
            select new InventarioDeRacoesEmGranjaDTO {
                // The farm is an inner join, so an inventory whose IdGranja matches no farm is
                // left out.
                Id = inventario.Id,
                IdGranja = inventario.IdGranja,
                IdLocalDeArmazenagem = inventario.IdLocalDeArmazenagem,
                NomeDaGranja = granja.Nome,
                Ano = inventario.Ano,
                Mes = inventario.Mes
            };
    }
}
