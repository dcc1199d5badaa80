/*
 * Exposes two public deferred queries: the application sheets without their lines, and the
 * application lines. Each line carries its sheet's agricultural year and farm, so lines can be
 * filtered by those without another join. Lines whose sheet is missing drop out through the inner
 * join.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class FichaDeAplicacaoDeInsumosReader
    {
        /// <summary>The application sheets (without their applications).</summary>
        public IQueryable<FichaDeAplicacaoDeInsumosDTO> QueryFichas =>
            Db.GetTable<FichaDeAplicacaoDeInsumosEntity>().Select(ficha => new FichaDeAplicacaoDeInsumosDTO
            {
                Id = ficha.Id,
                TimeStamp = ficha.TimeStamp,
                IdAnoAgricola = ficha.IdAnoAgricola,
                IdFazenda = ficha.IdFazenda,
                IdLocalDeArmazenagem = ficha.IdLocalDeArmazenagem,
                DataDaAplicacao = ficha.DataDaAplicacao,
                DataAtualizacao = ficha.DataAtualizacao,
                NomeDoAutor = ficha.NomeDoAutor
            });

        /// <summary>The applications of input, with their sheet's agricultural year and farm.</summary>
        public IQueryable<FichaDeAplicacaoDeInsumosDTO.Aplicacao> QueryAplicacoes =>
            from aplicacao in Db.GetTable<AplicacaoDeInsumoEntity>()
            join ficha in Db.GetTable<FichaDeAplicacaoDeInsumosEntity>() on aplicacao.IdFicha equals ficha.Id
            select new FichaDeAplicacaoDeInsumosDTO.Aplicacao
            {
                // TimeStamp here is the application's own, not the sheet's.
                Id = aplicacao.Id,
                TimeStamp = aplicacao.TimeStamp,
                Uid = aplicacao.Uid,
                IdFicha = aplicacao.IdFicha,
                IdAnoAgricola = ficha.IdAnoAgricola,
                IdFazenda = ficha.IdFazenda,
                IdItemDeEstoque = aplicacao.IdItemDeEstoque,
                IdLavoura = aplicacao.IdLavoura,
                Dose = aplicacao.Dose,
                Area = aplicacao.Area,
                QuantidadeTotal = aplicacao.QuantidadeTotal
            };
    }
}
