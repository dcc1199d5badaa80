/*
 * Gives the partial ReciboDeServicosRepository a query mapping ItemDeReciboDeServicosEntity rows
 * to ReciboDeServicosBO.Item.
 */
using System.Linq;
using DataAccess.Entity;
using Domain.Servicos;

namespace DataAccess.Repository
{
    public partial class ReciboDeServicosRepository
    {
        /// <summary>
        /// Unfiltered and unordered; callers narrow it, for example by IdRecibo, before running it.
        /// </summary>
        private IQueryable<ReciboDeServicosBO.Item> QueryItens =>
            from item in Db.GetTable<ItemDeReciboDeServicosEntity>()
            select new ReciboDeServicosBO.Item
            {
                Id = item.Id,
                IdRecibo = item.IdRecibo,
                Descricao = item.Descricao,
                IdContaCredito = item.IdContaCredito,
                IdUnidadeDeNegocio = item.IdUnidadeDeNegocio,
                Valor = item.Valor,
                TimeStamp = item.TimeStamp
            };
    }
}
