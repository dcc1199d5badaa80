/*
 * Maps each service-order entry row to its DTO as a deferred query, with every field copied
 * straight from the entity and no joins or lookups.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ApontamentoDeOrdemDeServicoReader
    {
        IQueryable<ApontamentoDeOrdemDeServicoDTO> QueryApontamentos =>
            from a in Db.GetTable<ApontamentoDeOrdemDeServicoEntity>()
            select new ApontamentoDeOrdemDeServicoDTO
            {
                // HorasTrabalhadas and PercentagemRealizada are taken as stored, not computed here
                // from the hour-meter readings or the start and end times.
                Id = a.Id, IdOrdemDeServico = a.IdOrdemDeServico, IdLavoura = a.IdLavoura, IdOperador = a.IdOperador, IdMaquina = a.IdMaquina,
                DataEHoraInicio = a.DataEHoraInicio, DataEHoraTermino = a.DataEHoraTermino, HorimetroInicial = a.HorimetroInicial,
                HorimetroFinal = a.HorimetroFinal, HorasTrabalhadas = a.HorasTrabalhadas, AreaRealizada = a.AreaRealizada,
                PercentagemRealizada = a.PercentagemRealizada, IdCombustivel = a.IdCombustivel, IdLocalDeAbastecimento = a.IdLocalDeAbastecimento,
                QuantidadeDeCombustivel = a.QuantidadeDeCombustivel, Observacoes = a.Observacoes
            };
    }
}
