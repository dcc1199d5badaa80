/*
 * Loads the consolidated financial-movement report in two steps. recuperaItens reads the movements
 * of the permitted current accounts within the filter. recuperaUnidadesDeNegocioVinculadas then
 * reads relatorio.Itens to find the business units that each movement's accounting entries point
 * to, so it can run only after those items are loaded.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class MovimentacaoFinanceiraConsolidadaReader
    {
        /// <summary>The movements of the permitted current accounts falling due in the period, by due date.</summary>
        private IEnumerable<MovimentacaoFinanceiraConsolidadaDTO.Item> recuperaItens()
        {
            // The permitted accounts are read once and limit every row, whatever the optional
            // filters say.
            var permitidas = IdsContasCorrentesPermitidas;
            // Each optional filter applies only when its flag is set. The period bounds are
            // stripped of their time and both ends are inclusive. Rows are ordered by due date,
            // with Id breaking ties.
            return from m in Db.GetTable<MovimentacaoFinanceiraEntity>()
                   join conta in Db.GetTable<ContaCorrenteEntity>() on m.IdContaCorrente equals conta.Id
                   where permitidas.Contains(m.IdContaCorrente)
                         && (!filtro.IsFiltrarEmpresas || filtro.IdsEmpresas.Contains(conta.IdEmpresa))
                         && (!filtro.IsFiltrarContasCorrentes || filtro.IdsContasCorrentes.Contains(m.IdContaCorrente))
                         && m.DataVencimento >= filtro.Periodo.DataInicial.Date && m.DataVencimento <= filtro.Periodo.DataFinal.Date
                   orderby m.DataVencimento, m.Id
                   select new MovimentacaoFinanceiraConsolidadaDTO.Item
                   {
                       // Any nature other than "ENTRADA" is treated as an exit. For example, a
                       // "SAIDA" movement of 100 yields ValorEntrada null and ValorSaida 100.
                       IdMovimentacao = m.Id, IdContaCorrente = m.IdContaCorrente, NomeDaContaCorrente = conta.Nome, DataEmissao = m.Data, DataVencimento = m.DataVencimento,
                       Descricao = m.Descricao, NomeFavorecido = m.NomeFavorecido, NumeroDoDocumento = m.NumeroDoDocumento,
                       ValorEntrada = m.Natureza == "ENTRADA" ? m.Valor : (decimal?)null, ValorSaida = m.Natureza == "ENTRADA" ? (decimal?)null : m.Valor
                   };
        }

        /// <summary>The business units the movements' accounting entries (origin "MovimentacaoFinanceira") are appropriated to.</summary>
        private IEnumerable<UnidadeDeNegocioVinculada> recuperaUnidadesDeNegocioVinculadas()
        {
            // Items without a movement id are skipped, so only movement rows are looked up.
            var ids = relatorio.Itens.Where(i => i.IdMovimentacao.HasValue).Select(i => i.IdMovimentacao.Value).ToList();
            // Only postings whose Origem is "MovimentacaoFinanceira" count, with IdOrigem holding
            // the movement id. Distinct turns several entries in the same unit into one link,
            // while a movement split across two units yields two links. ToList ends the database
            // query before the rows are wrapped in UnidadeDeNegocioVinculada in memory.
            return (from l in Db.GetTable<LancamentoContabilEntity>()
                    join p in Db.GetTable<PartidaContabil>() on l.Id equals p.IdLancamento
                    join u in Db.GetTable<UnidadeDeNegocioEntity>() on p.IdUnidadeDeNegocio equals u.Id
                    where l.Origem == "MovimentacaoFinanceira" && ids.Contains(l.IdOrigem)
                    select new { l.IdOrigem, u.Id, u.Nome }).Distinct().ToList()
                   .Select(u => new UnidadeDeNegocioVinculada { IdMovimentacao = u.IdOrigem, IdUnidadeDeNegocio = u.Id, NomeUnidadeDeNegocio = u.Nome });
        }
    }
}
