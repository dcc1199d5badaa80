/*
 * Projects each feed loading order row as a DTO item, deferred so callers can filter it by farm
 * (granja) or date before reading.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class OrdensDeCarregamentoDeRacoesReader
    {
        private IQueryable<OrdensDeCarregamentoDeRacoesDTO.Item> QueryItens =>
            from o in Db.GetTable<OrdemDeCarregamentoDeRacaoEntity>()
            select new OrdensDeCarregamentoDeRacoesDTO.Item
            {
                Id = o.Id, IdGranja = o.IdGranja, DataDeEmissao = o.DataDeEmissao, DataDeEmbarque = o.DataDeEmbarque, DataDeEntrega = o.DataDeEntrega,
                NomeDoMotorista = o.NomeDoMotorista, PlacaDoVeiculo = o.PlacaDoVeiculo, IdPesagem = o.IdPesagem
            };
    }
}
