/*
 * Builds a deferred query of the accounting postings created or changed within a range of days,
 * each with its company's name. The rows are sorted by change time.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class LogContabilReader
    {
        /// <summary>The accounting entries written or changed in the period (the whole last day included), oldest change first.</summary>
        private IQueryable<LogContabilDTO.Item> recuperaItens(DateTime dataInicial, DateTime dataFinal)
        {
            // The time of day is dropped from both bounds, and the range is half-open. For
            // example, 10 Mar 14:00 to 12 Mar 09:00 becomes 10 Mar 00:00 up to, but not including,
            // 13 Mar 00:00. A change made at 12 Mar 23:59 is therefore still counted.
            var inicio = dataInicial.Date;
            var fim = dataFinal.Date.AddDays(1);
            // The company is an inner join, so a posting whose company is missing is dropped. When
            // two changes share the same timestamp, the posting Id decides their order.
            return from lancamento in Db.GetTable<LancamentoContabilEntity>()
                   join empresa in Db.GetTable<EmpresaEntity>() on lancamento.IdEmpresa equals empresa.Id
                   where lancamento.DataEHoraAtualizacao >= inicio && lancamento.DataEHoraAtualizacao < fim
                   orderby lancamento.DataEHoraAtualizacao, lancamento.Id
                   select new LogContabilDTO.Item
                   {
                       // DataReferencia, the posting's accounting date, is a separate field from
                       // DataEHoraAtualizacao, the time the log filters and sorts by.
                       Id = lancamento.Id,
                       DataEHoraAtualizacao = lancamento.DataEHoraAtualizacao,
                       DataReferencia = lancamento.DataReferencia,
                       IdEmpresa = lancamento.IdEmpresa,
                       NomeDaEmpresa = empresa.Nome,
                       Origem = lancamento.Origem,
                       IdOrigem = lancamento.IdOrigem,
                       NumeroDocumento = lancamento.NumeroDocumento,
                       Historico = lancamento.Historico,
                       Valor = lancamento.Valor
                   };
        }
    }
}
