/*
 * Maps each commitment row one-to-one to an EmpenhoDTO, carrying its validity dates and its parts
 * and services values. The query stays deferred until enumerated, so callers can add filters that
 * run in the database.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class EmpenhoReader
    {
        private IQueryable<EmpenhoDTO> QueryEmpenhos =>
            Db.GetTable<EmpenhoEntity>().Select(empenho => new EmpenhoDTO
            {
                Id = empenho.Id,
                IdEmpresa = empenho.IdEmpresa,
                NumeroEmpenho = empenho.NumeroEmpenho,
                NumeroDotacao = empenho.NumeroDotacao,
                DataInicioVigencia = empenho.DataInicioVigencia,
                DataTerminoVigencia = empenho.DataTerminoVigencia,
                ValorPecas = empenho.ValorPecas,
                ValorServicos = empenho.ValorServicos
            });
    }
}
