/*
 * Exposes the labour entries as a composable query of DTOs, copying each column one to one with no
 * joins, so filters that callers add run in the database.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ApontamentoDeMaoDeObraReader
    {
        public IQueryable<ApontamentoDeMaoDeObraDTO> QueryApontamentos =>
            from a in Db.GetTable<ApontamentoDeMaoDeObraEntity>()
            select new ApontamentoDeMaoDeObraDTO
            {
                Id = a.Id, IdOrdemDeServico = a.IdOrdemDeServico, DataDeReferencia = a.DataDeReferencia, Meta = a.Meta,
                RemuneracaoPorUnidade = a.RemuneracaoPorUnidade, RemuneracaoPorUnidadeAcimaDaMeta = a.RemuneracaoPorUnidadeAcimaDaMeta
            };
    }
}
