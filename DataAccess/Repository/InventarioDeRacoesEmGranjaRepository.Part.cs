/*
 * Adds to the partial InventarioDeRacoesEmGranjaRepository a base query that copies each
 * InventarioDeRacoesEmGranjaEntity row field by field into an InventarioDeRacoesEmGranjaBO.
 */
using System.Linq;
using DataAccess.Entity;
using Domain.Racoes;

namespace DataAccess.Repository
{
    public partial class InventarioDeRacoesEmGranjaRepository
    {
        /// <summary>
        /// A new query is built on each read, with no filter or ordering; callers compose Where or
        /// OrderBy onto it, and it runs only when enumerated.
        /// </summary>
        private IQueryable<InventarioDeRacoesEmGranjaBO> QueryInventarios =>
            from inventario in Db.GetTable<InventarioDeRacoesEmGranjaEntity>()
            select new InventarioDeRacoesEmGranjaBO
            {
                Id = inventario.Id,
                Ano = inventario.Ano,
                Mes = inventario.Mes,
                IdAnoAgricola = inventario.IdAnoAgricola,
                IdGranja = inventario.IdGranja,
                IdLocalDeArmazenagem = inventario.IdLocalDeArmazenagem,
                TimeStamp = inventario.TimeStamp,
            };
    }
}
