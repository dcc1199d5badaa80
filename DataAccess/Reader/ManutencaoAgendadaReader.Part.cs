/*
 * Builds a deferred query that copies each scheduled maintenance into a DTO.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ManutencaoAgendadaReader
    {
        /// <summary>
        /// Has no join and no sort. The forecast hour meter, km and date sit beside their realized
        /// counterparts, and the realized fields are what distinguish done from pending
        /// maintenances.
        /// </summary>
        private IQueryable<ManutencaoAgendadaDTO> QueryManutencoesAgendadas =>
            Db.GetTable<ManutencaoAgendadaEntity>().Select(manutencao => new ManutencaoAgendadaDTO
            {
                Id = manutencao.Id,
                IdRegra = manutencao.IdRegra,
                IdItemDeImobilizado = manutencao.IdItemDeImobilizado,
                IdTipoDeManutencao = manutencao.IdTipoDeManutencao,
                TipoDeCiclo = manutencao.TipoDeCiclo,
                HorimetroPrevisto = manutencao.HorimetroPrevisto,
                KmPrevisto = manutencao.KmPrevisto,
                DataPrevista = manutencao.DataPrevista,
                HorimetroRealizado = manutencao.HorimetroRealizado,
                KmRealizado = manutencao.KmRealizado,
                DataRealizada = manutencao.DataRealizada,
                Observacoes = manutencao.Observacoes
            });
    }
}
