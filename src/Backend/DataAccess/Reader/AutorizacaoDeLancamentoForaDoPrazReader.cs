/*
 * Projects authorizations for posting outside the deadline into DTOs, reshaping the flat reference
 * and validity date columns into two nested period objects. The single-item lookup reuses that
 * same projected query.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System.Linq;

namespace DataAccess.Reader
{
    public class AutorizacaoDeLancamentoForaDoPrazReader : BasicReader
    {
        /// <summary>
        /// Kept as IQueryable so callers can add filters that run in the database. Each access
        /// builds a new query over the table.
        /// </summary>
        public IQueryable<AutorizacaoDeLancamentoForaDoPrazoDTO> QueryAutorizacoes =>
            from autorizacao in Db.GetTable<AutorizacaoDeLancamentoForaDoPrazoEntity>()
            select new AutorizacaoDeLancamentoForaDoPrazoDTO
            {
                Id = autorizacao.Id,
                IdUsuario = autorizacao.IdUsuario,
                Motivo = autorizacao.Motivo,
                PeriodoDeReferencia = new PeriodoDTO
                {
                    DataFinal = autorizacao.DataDeReferenciaFinal,
                    DataInicial = autorizacao.DataDeReferenciaInicial
                },
                PeriodoDeVigencia = new PeriodoDTO
                {
                    DataFinal = autorizacao.DataDeVigenciaFinal,
                    DataInicial = autorizacao.DataDeVigenciaInicial
                },
                TimeStamp = autorizacao.TimeStamp,
            };

        public AutorizacaoDeLancamentoForaDoPrazoDTO ConsultaAutorizacao(int idAutorizacao)
        {
            // Gives the default value, null for a class, when no authorization has the id.
            return QueryAutorizacoes.FirstOrDefault(a => a.Id == idAutorizacao);
        }
    }
}
