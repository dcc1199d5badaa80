/*
 * Sums stock entries and exits per storage place, item and balance year, for one company's places
 * and one crop's items. It returns an ordered query that the caller runs.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class SaldoEmEstoquePorAnoDeBalancoReader
    {
        /// <summary>Entradas e saídas dos produtos da cultura nos locais da empresa, somadas por local, item e ano de balanço (o ano que fecha no mês anterior ao início do ano agrícola).</summary>
        private IQueryable<SaldoEmEstoquePorAnoDeBalancoDTO> recuperaMovimentacoes(int idEmpresa, int idCultura)
        {
            // Movements in months up to MesDeReferencia count for their own calendar year, and
            // later months count for the next year. With 6, month 6 of a year counts for that year
            // and month 7 for the following one.
            var mes = MesDeReferencia;
            // When DataReferencia is null, the movement's DataEHora is used. Natures other than
            // ENTRADA and SAIDA add to neither sum, and an empty side sums to 0.
            return from m in Db.GetTable<MovimentoDeEstoque>()
                   join local in Db.GetTable<LocalDeArmazenagemEntity>() on m.IdLocal equals local.Id
                   join item in Db.GetTable<ItemDeEstoqueEntity>() on m.IdItem equals item.Id
                   where local.IdEmpresa == idEmpresa && item.IdCultura == idCultura
                   let data = m.DataReferencia ?? m.DataEHora
                   group m by new { m.IdLocal, NomeDoLocal = local.Nome, m.IdItem, NomeDoItem = item.Nome, AnoDeBalanco = data.Month <= mes ? data.Year : data.Year + 1 } into g
                   orderby g.Key.NomeDoLocal, g.Key.NomeDoItem, g.Key.AnoDeBalanco
                   select new SaldoEmEstoquePorAnoDeBalancoDTO
                   {
                       IdLocal = g.Key.IdLocal, NomeDoLocal = g.Key.NomeDoLocal, IdItem = g.Key.IdItem, NomeDoItem = g.Key.NomeDoItem, AnoDeBalanco = g.Key.AnoDeBalanco,
                       Entradas = g.Where(m => m.Natureza == "ENTRADA").Sum(m => (decimal?)m.Quantidade) ?? 0,
                       Saidas = g.Where(m => m.Natureza == "SAIDA").Sum(m => (decimal?)m.Quantidade) ?? 0
                   };
        }
    }
}
