/*
 * Narrows a query of authorizations by optional user, creator and date-period filters, then loads
 * the matches into a DTO. Each IsFiltrar flag adds its own Where clauses to the same IQueryable,
 * so active filters combine with AND and nothing runs until ToList.
 */
using DataTransfer;
using DataTransfer.DTO;
using Infra.Internacionalizacao;
using Infra.Reflection;
using System;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class AutorizacoesDeLancamentoForaDoPrazoReader : BasicReader
    {
        public AutorizacoesDeLancamentoForaDoPrazoDTO ListaAutorizacoes(FiltroDeAutorizacoesDeLancamentoForaDoPrazoDTO filtro)
        {
            var dto = new AutorizacoesDeLancamentoForaDoPrazoDTO();
            var autorizacoes = QueryAutorizacoes;

            if (filtro.IsFiltrarUsuarios)
                autorizacoes = autorizacoes.Where(a => filtro.IdsUsuarios.Contains(a.IdUsuario));

            if (filtro.IsFiltrarUsuariosCriadores)
                autorizacoes = autorizacoes.Where(a => filtro.IdsUsuariosCriadores.Contains(a.IdUsuarioCriador));

            if (filtro.IsFiltrarPeriodoDeCancelamento)
            {
                // The end date is made inclusive by comparing strictly against the next day: a
                // final date of the 10th admits times up to 23:59 on the 10th but not midnight of
                // the 11th.
                autorizacoes = autorizacoes.Where(a => a.DataEHoraDoCancelamento >= filtro.PeriodoDeCancelamento.DataInicial);
                autorizacoes = autorizacoes.Where(a => a.DataEHoraDoCancelamento < filtro.PeriodoDeCancelamento.DataFinal.AddDays(1));
            }

            if (filtro.IsFiltrarPeriodoDeCriacao)
            {
                autorizacoes = autorizacoes.Where(a => a.DataEHoraDaCriacao >= filtro.PeriodoDeCriacao.DataInicial);
                autorizacoes = autorizacoes.Where(a => a.DataEHoraDaCriacao < filtro.PeriodoDeCriacao.DataFinal.AddDays(1));
            }

            if (filtro.IsFiltrarPeriodoDeReferencia)
            {
                // Keeps only authorizations whose whole period lies inside the filter's period,
                // not those that merely overlap it.
                autorizacoes = autorizacoes.Where(a => a.PeriodoDeReferencia.DataInicial >= filtro.PeriodoDeReferencia.DataInicial);
                autorizacoes = autorizacoes.Where(a => a.PeriodoDeReferencia.DataFinal <= filtro.PeriodoDeReferencia.DataFinal);
            }

            if (filtro.IsFiltrarPeriodoDeVigencia)
            {
                autorizacoes = autorizacoes.Where(a => a.PeriodoDeVigencia.DataInicial >= filtro.PeriodoDeVigencia.DataInicial);
                autorizacoes = autorizacoes.Where(a => a.PeriodoDeVigencia.DataFinal <= filtro.PeriodoDeVigencia.DataFinal);
            }

            // The composed query executes here, once, with every active filter applied.
            dto.Autorizacoes = autorizacoes.ToList();
            dto.Normaliza();
            return dto;
        }
    }
}
