/*
 * Deferred queries that supply one service order and its child lists: crop fields, inputs,
 * operators and work records. Each child query carries IdOrdemDeServico, so a caller filters it by
 * order before reading. The header joins the farm, operation and crop names and the linked
 * material requisition.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class OrdemDeServicoReader
    {
        /// <summary>
        /// Farm, operation and crop are inner joins, so an order missing any of them is not
        /// returned. The requisition link is a left join, and an order with more than one link row
        /// in the view appears once per link.
        /// </summary>
        private IQueryable<OrdemDeServicoDTO> QueryOrdens =>
            from o in Db.GetTable<OrdemDeServicoEntity>()
            join fazenda in Db.GetTable<Fazenda>() on o.IdFazenda equals fazenda.Id
            join operacao in Db.GetTable<OperacaoAgricolaEntity>() on o.IdOperacaoAgricola equals operacao.Id
            join cultura in Db.GetTable<CulturaEntity>() on o.IdCultura equals cultura.Id
            join vinculo in Db.GetTable<DBView.VinculoOrdemDeServicoRequisicaoDeMaterialView>() on o.Id equals vinculo.IdOrdem into vinculos
            from vinculo in vinculos.DefaultIfEmpty()
            select new OrdemDeServicoDTO
            {
                // The (int?) cast makes IdRequisicaoDeMaterial null when the order has no
                // requisition link.
                Id = o.Id, TimeStamp = o.TimeStamp, Numero = o.Numero, IdAnoAgricola = o.IdAnoAgricola, Safra = o.Safra, DataDeEmissao = o.DataDeEmissao,
                DataExecucaoInicial = o.DataExecucaoInicial, DataExecucaoFinal = o.DataExecucaoFinal, DataDeFinalizacao = o.DataExecucaoFinal,
                IdFazenda = o.IdFazenda, NomeDaFazenda = fazenda.Nome, IdOperacaoAgricola = o.IdOperacaoAgricola, NomeDaOperacao = operacao.Nome,
                IdCultura = o.IdCultura, NomeDaCultura = cultura.Nome, Situacao = o.Situacao, QuantidadeDeLavouras = o.QuantidadeDeLavouras, AreaTotal = o.AreaTotal,
                Observacao = o.Observacao, ValorPorHa = o.ValorPorHa, DataLiquidacao = o.DataLiquidacao, DataCancelamento = o.DataCancelamento, IdContratoDeServico = o.IdContratoDeServico,
                IdRequisicaoDeMaterial = (int?)vinculo.IdRequisicao
            };

        /// <summary>
        /// A crop field without a plot still appears, with a null CodigoDoTalhao. Rows are ordered
        /// by Sequencia, and a later Where on IdOrdemDeServico keeps that order.
        /// </summary>
        private IQueryable<OrdemDeServicoDTO.Lavoura> QueryLavouras =>
            from l in Db.GetTable<LavouraDeOrdemDeServicoEntity>()
            join lavoura in Db.GetTable<Lavoura>() on l.IdLavoura equals lavoura.Id
            join talhao in Db.GetTable<Talhao>() on lavoura.IdTalhao equals (int?)talhao.Id into talhoes
            from talhao in talhoes.DefaultIfEmpty()
            orderby l.Sequencia
            select new OrdemDeServicoDTO.Lavoura { Id = l.Id, IdOrdemDeServico = l.IdOrdemDeServico, Sequencia = l.Sequencia, IdLavoura = l.IdLavoura, CodigoDoTalhao = talhao.Codigo, Area = l.Area };

        /// <summary>
        /// An input whose stock item is missing is dropped by the inner join. Ordering by Id keeps
        /// inputs in insertion order of their keys.
        /// </summary>
        private IQueryable<OrdemDeServicoDTO.Insumo> QueryInsumos =>
            from i in Db.GetTable<InsumoDeOrdemDeServicoEntity>()
            join item in Db.GetTable<ItemDeEstoqueEntity>() on i.IdItemDeEstoque equals item.Id
            orderby i.Id
            select new OrdemDeServicoDTO.Insumo
            {
                Id = i.Id, IdOrdemDeServico = i.IdOrdemDeServico, IdItemDeEstoque = i.IdItemDeEstoque, NomeDoItemDeEstoque = item.Nome, Dose = i.Dose,
                QuantidadeTotal = i.QuantidadeTotal, DosePorTanque = i.DosePorTanque
            };

        /// <summary>
        /// The inner join drops links to a missing operator. No ordering is applied.
        /// </summary>
        private IQueryable<OrdemDeServicoDTO.Operador> QueryOperadores =>
            from o in Db.GetTable<OperadorDeOrdemDeServicoEntity>()
            join operador in Db.GetTable<OperadorEntity>() on o.IdOperador equals operador.Id
            select new OrdemDeServicoDTO.Operador { Id = o.Id, IdOrdemDeServico = o.IdOrdemDeServico, IdOperador = o.IdOperador, NomeDoOperador = operador.Nome };

        /// <summary>
        /// Plain projection with no joins. Lavoura, operator and machine stay as ids for the caller
        /// to resolve.
        /// </summary>
        private IQueryable<OrdemDeServicoDTO.Apontamento> QueryApontamentos =>
            from a in Db.GetTable<ApontamentoDeOrdemDeServicoEntity>()
            select new OrdemDeServicoDTO.Apontamento
            {
                Id = a.Id, IdOrdemDeServico = a.IdOrdemDeServico, IdLavoura = a.IdLavoura, IdOperador = a.IdOperador, IdMaquina = a.IdMaquina,
                DataEHoraInicio = a.DataEHoraInicio, DataEHoraTermino = a.DataEHoraTermino, HorimetroInicial = a.HorimetroInicial, HorimetroFinal = a.HorimetroFinal,
                HorasTrabalhadas = a.HorasTrabalhadas, AreaRealizada = a.AreaRealizada, QuantidadeDeCombustivel = a.QuantidadeDeCombustivel, Observacoes = a.Observacoes
            };
    }
}
