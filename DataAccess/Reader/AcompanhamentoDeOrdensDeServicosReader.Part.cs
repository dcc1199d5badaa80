/*
 * Provides the base query for following agricultural service orders, named and ordered. Callers
 * filter it further, and it runs only when enumerated.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class AcompanhamentoDeOrdensDeServicosReader
    {
        /// <summary>
        /// The inner joins leave out any order whose farm, operation or culture row is missing.
        /// Rows are sorted by final execution date, then number.
        /// </summary>
        private IQueryable<AcompanhamentoDeOrdensDeServicosDTO.Ordem> QueryOrdens =>
            from o in Db.GetTable<OrdemDeServicoEntity>()
            join fazenda in Db.GetTable<Fazenda>() on o.IdFazenda equals fazenda.Id
            join operacao in Db.GetTable<OperacaoAgricolaEntity>() on o.IdOperacaoAgricola equals operacao.Id
            join cultura in Db.GetTable<CulturaEntity>() on o.IdCultura equals cultura.Id
            orderby o.DataExecucaoFinal, o.Numero
            select new AcompanhamentoDeOrdensDeServicosDTO.Ordem
            {
                Id = o.Id, Numero = o.Numero, IdAnoAgricola = o.IdAnoAgricola, Safra = o.Safra, DataDeEmissao = o.DataDeEmissao,
                DataExecucaoInicial = o.DataExecucaoInicial, DataExecucaoFinal = o.DataExecucaoFinal, Situacao = o.Situacao,
                IdFazenda = o.IdFazenda, NomeDaFazenda = fazenda.Nome, IdOperacaoAgricola = o.IdOperacaoAgricola, NomeDaOperacao = operacao.Nome,
                IdCultura = o.IdCultura, NomeDaCultura = cultura.Nome, QuantidadeDeLavouras = o.QuantidadeDeLavouras, AreaTotal = o.AreaTotal
            };
    }
}
