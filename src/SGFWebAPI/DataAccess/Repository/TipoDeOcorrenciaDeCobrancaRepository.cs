using System.Collections.Generic;
using System.Linq;

using DataAccess.Context;
using DataAccess.Entity;

using DataTransfer.DTO;

namespace DataAccess.Repository
{
    public class TipoDeOcorrenciaDeCobrancaRepository
    {
        /// <summary>
        /// One context per repository instance, taken when the repository is created.
        /// </summary>
        private readonly AppDataContext db = WorkingUnit.GetDb();

        /// <summary>
        /// Lista todos os tipos cadastrados referente a um banco, identificado pelo código do banco
        /// </summary>
        public List<TipoDeOcorrenciaDeCobrancaDTO> ListaTipos(string codigoDoBanco)
        {
            // Ordered by Id so the list order is stable. An unknown bank code yields an empty
            // list, not null.
            var queryTipos = db.GetTable<TipoDeOcorrenciaDeCobrancaEntity>().Where(tipo => tipo.CodigoDoBanco == codigoDoBanco).OrderBy(tipo => tipo.Id);
            return montaTipos(queryTipos);
        }

        /// <summary>
        /// Monta a lista de tipos de ocorrência de cobranaça a partir de uma query retornada do banco
        /// </summary>
        /// <param name="queryBase">Query base para a montegem da lista.</param>
        private List<TipoDeOcorrenciaDeCobrancaDTO> montaTipos(IQueryable<TipoDeOcorrenciaDeCobrancaEntity> queryBase)
        {
            // The projection runs inside the query, so only these five columns are read.
            var query = queryBase.Select(tipo => new TipoDeOcorrenciaDeCobrancaDTO
            {
                CodigoDaOcorrencia = tipo.CodigoDaOcorrencia,
                CodigoDoBanco = tipo.CodigoDoBanco,
                Descricao = tipo.Descricao,
                Id = tipo.Id,
                Significado = tipo.Significado
            });
            return query.ToList();
        }
    }
}
