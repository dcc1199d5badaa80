/*
 * Exposes each batch destination joined to its feed batch, so the destination row carries the
 * batch's production date. The inner join drops destinations without a matching batch.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class PlanoDeProducaoDeRacoesReader
    {
        private IQueryable<DestinoDeBateladaDeRacaoDTO> QueryDestinos =>
            from d in Db.GetTable<DestinoDeBateladaEntity>()
            join b in Db.GetTable<BateladaDeRacaoEntity>() on d.IdBatelada equals b.Id
            select new DestinoDeBateladaDeRacaoDTO
            {
                Id = d.Id, IdBatelada = d.IdBatelada, IdItemDePedido = d.IdItemDePedido, Quantidade = d.Quantidade, DataDeProducao = b.DataDeProducao
            };
    }
}
