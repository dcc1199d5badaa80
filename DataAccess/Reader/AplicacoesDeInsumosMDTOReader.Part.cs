/*
 * Fills the lists of an inputs-application view: open crop fields, the applications on them, their
 * plots, stock balances, and purchases still to arrive. Open fields come from
 * QueryLavourasAbertas, which both the field list and the application list reuse. ListaTalhoes
 * reads aplicacoes.Lavouras, so the crop fields must be loaded into it first. Balances and pending
 * purchases count only inputs and fuels, in the storage places that ListaIdsDosLocaisPermitidos
 * returns.
 */
using System.Collections.Generic;
using System.Linq;
using Constants.VO;
using DataAccess.DBView;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class AplicacoesDeInsumosMDTOReader
    {
        /// <summary>The applications recorded on the open crop fields (those of ListaLavouras), with their sheet's date and storage place.</summary>
        private List<AplicacoesDeInsumosMDTO.Aplicacao> ListaAplicacoesDeInsumos()
        {
            // Not materialized: the open-field ids stay a query and are composed into the query
            // below.
            var idsLavouras = QueryLavourasAbertas.Select(l => l.Id);
            // Ordering by the sheet's date and then the application id gives a stable order among
            // applications on the same day.
            return (from a in Db.GetTable<AplicacaoDeInsumoEntity>()
                    join f in Db.GetTable<FichaDeAplicacaoDeInsumosEntity>() on a.IdFicha equals f.Id
                    where idsLavouras.Contains(a.IdLavoura)
                    orderby f.DataDaAplicacao, a.Id
                    select new AplicacoesDeInsumosMDTO.Aplicacao
                    {
                        // DataDaAplicacao and IdLocalDeArmazenagem come from the sheet, so every
                        // application of one sheet shares them.
                        Id = a.Id, IdFicha = a.IdFicha, DataDaAplicacao = f.DataDaAplicacao, IdLocalDeArmazenagem = f.IdLocalDeArmazenagem, IdLavoura = a.IdLavoura,
                        IdItemDeEstoque = a.IdItemDeEstoque, Dose = a.Dose, Area = a.Area, QuantidadeTotal = a.QuantidadeTotal
                    }).ToList();
        }

        /// <summary>The open crop fields (Situacao) of the active agricultural years.</summary>
        private List<AplicacoesDeInsumosMDTO.Lavoura> ListaLavouras()
        {
            // The join to the year supplies its formatted name, which orders the list before the
            // field id does.
            return (from l in QueryLavourasAbertas
                    join ano in Db.GetTable<AnoAgricolaEntity>() on l.IdAnoAgricola equals ano.Id
                    orderby ano.AnoFormatado, l.Id
                    select new AplicacoesDeInsumosMDTO.Lavoura
                    {
                        Id = l.Id, IdAnoAgricola = l.IdAnoAgricola, NomeDoAnoAgricola = ano.AnoFormatado, Safra = l.Safra, IdFazenda = l.IdFazenda,
                        IdTalhao = l.IdTalhao, IdCultura = l.IdCultura, IdVariedade = l.IdVariedade, Area = l.Area
                    }).ToList();
        }

        /// <summary>The balances other than zero of the inputs and fuels in the storage places the user may use.</summary>
        private List<AplicacoesDeInsumosMDTO.Estoque> ListaEstoques()
        {
            var idsLocais = repositorio.LocaisDeArmazenagem.ListaIdsDosLocaisPermitidos();
            // Rows are loaded, then grouped per place and item in memory. ENTRADA adds and any
            // other nature subtracts: 100 in and 30 out give 70. Pairs that net to zero are
            // dropped.
            return (from m in Db.GetTable<MovimentoDeEstoque>()
                    join item in QueryInsumosECombustiveis on m.IdItem equals item.Id
                    where idsLocais.Contains(m.IdLocal)
                    select new { m.IdLocal, m.IdItem, Quantidade = m.Natureza == "ENTRADA" ? m.Quantidade : -m.Quantidade }).ToList()
                   .GroupBy(m => new { m.IdLocal, m.IdItem })
                   .Select(g => new AplicacoesDeInsumosMDTO.Estoque { IdLocalDeArmazenagem = g.Key.IdLocal, IdItemDeEstoque = g.Key.IdItem, Quantidade = g.Sum(m => m.Quantidade) })
                   .Where(e => e.Quantidade != 0).ToList();
        }

        /// <summary>What the open purchase orders of the companies of those storage places still have to deliver, per input or fuel.</summary>
        private List<AplicacoesDeInsumosMDTO.CompraAReceber> ListaComprasAReceber()
        {
            var idsLocais = repositorio.LocaisDeArmazenagem.ListaIdsDosLocaisPermitidos();
            // The companies that own at least one permitted place, without repeats.
            var idsEmpresas = repositorio.LocaisDeArmazenagem.ListaLocais().Where(l => idsLocais.Contains(l.Id)).Select(l => l.IdEmpresa).Distinct().ToList();
            // The outstanding quantity is (ordered − received) × Multiplo: ordered 10, received 4,
            // Multiplo 25 gives 150. Lines with nothing left are excluded, and the total is per
            // item across all those companies.
            return (from i in Db.GetTable<ItemDeOrdemDeCompraDBView>()
                    join item in QueryInsumosECombustiveis on i.IdItemDeEstoque equals (int?)item.Id
                    where idsEmpresas.Contains(i.IdEmpresa) && i.Situacao == 1 && i.QuantidadePedida - i.QuantidadeRecebida > 0
                    select new { item.Id, Quantidade = (i.QuantidadePedida - i.QuantidadeRecebida) * i.Multiplo }).ToList()
                   .GroupBy(i => i.Id)
                   .Select(g => new AplicacoesDeInsumosMDTO.CompraAReceber { IdItemDeEstoque = g.Key, Quantidade = g.Sum(i => i.Quantidade) }).ToList();
        }

        /// <summary>The plots of the open crop fields.</summary>
        private List<AplicacoesDeInsumosMDTO.Talhao> ListaTalhoes()
        {
            // Fields without a plot are skipped, and a plot shared by several fields is read once.
            var idsTalhoes = aplicacoes.Lavouras.Where(l => l.IdTalhao.HasValue).Select(l => l.IdTalhao.Value).Distinct().ToList();
            return Db.GetTable<Talhao>().Where(t => idsTalhoes.Contains(t.Id))
                .Select(t => new AplicacoesDeInsumosMDTO.Talhao { Id = t.Id, IdFazenda = t.IdFazenda, Codigo = t.Codigo, Nome = t.Nome }).ToList();
        }

        /// <summary>
        /// Open means the field's Situacao is true and its agricultural year is active.
        /// </summary>
        private IQueryable<Lavoura> QueryLavourasAbertas =>
            from l in Db.GetTable<Lavoura>()
            join ano in Db.GetTable<AnoAgricolaEntity>() on l.IdAnoAgricola equals ano.Id
            where l.Situacao && ano.Ativo
            select l;

        /// <summary>
        /// Used by both the balances and the pending purchases.
        /// </summary>
        private IQueryable<ItemDeEstoqueEntity> QueryInsumosECombustiveis =>
            Db.GetTable<ItemDeEstoqueEntity>().Where(item => item.IdTipo == TipoDeEstoqueVO.Insumo.Id || item.IdTipo == TipoDeEstoqueVO.Combustivel.Id);
    }
}
