/*
 * Exposes the empenho table and a purchases-summary view as LINQ queries that project rows into
 * EmpenhoBO and SumarioDeComprasPorEmpenhoDTO, plus lookups of one record by empenho id. Each
 * lookup filters the matching query and takes the first hit. Both queries are deferred, so nothing
 * runs until a caller enumerates or filters them.
 */
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using Domain.Compras;
using Domain.interfaces;
using DataTransfer.DTO;

namespace DataAccess.Repository
{
    public class EmpenhoRepository : RepositoryBase, IEmpenhoRepository
    {
        /// <summary>
        /// Each access builds a fresh deferred query, so filters added later, as in
        /// ConsultaEmpenho, compose onto it before execution.
        /// </summary>
        public IQueryable<EmpenhoBO> QueryEmpenhos
            => from empenho in Db.GetTable<EmpenhoEntity>()
                select new EmpenhoBO
                {
                    DataInicioVigencia = empenho.DataInicioVigencia,
                    DataTerminoVigencia = empenho.DataTerminoVigencia,
                    Id = empenho.Id,
                    IdEmpresa = empenho.IdEmpresa,
                    NumeroDotacao = empenho.NumeroDotacao,
                    NumeroEmpenho = empenho.NumeroEmpenho,
                    TimeStamp = empenho.TimeStamp,
                    ValorPecas = empenho.ValorPecas,
                    ValorServicos = empenho.ValorServicos,
                };

        public IQueryable<SumarioDeComprasPorEmpenhoDTO> QuerySumariosDeCompras =>
            from sumario in Db.GetTable<SumarioDeComprasPorEmpenhoDBView>()
            select new SumarioDeComprasPorEmpenhoDTO
            {
                IdEmpenho = sumario.IdEmpenho,
                ValorNotasPecas = sumario.ValorNotasPecas,
                ValorNotasServicos = sumario.ValorNotasServicos,
                ValorOrdensPecas = sumario.ValorOrdensPecas,
                ValorOrdensServicos = sumario.ValorOrdensServicos
            };

        /// <summary>
        /// Returns null when no empenho has this id.
        /// </summary>
        public EmpenhoBO ConsultaEmpenho(int idEmpenho) => QueryEmpenhos.FirstOrDefault(e => e.Id == idEmpenho);

        public SumarioDeComprasPorEmpenhoDTO ConsultaSumarioDeCompras(int idEmpenho)
        {
            var sumario = QuerySumariosDeCompras.FirstOrDefault(s => s.IdEmpenho == idEmpenho);
            // With no view row for the id, a default-valued summary carrying the requested id is
            // returned instead, so callers always get an object.
            if (sumario == null)
            {
                sumario = new SumarioDeComprasPorEmpenhoDTO();
                sumario.IdEmpenho = idEmpenho;
            }
            return sumario;
        }
    }
}
