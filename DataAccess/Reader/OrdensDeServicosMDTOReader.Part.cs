/*
 * Fills an OrdensDeServicosMDTO for the field app with the open service orders and their
 * operators, equipment, crop fields, inputs, stock items and stock movements. Each method runs its
 * own query and joins it against OrdensEmAberto, so every list is limited to the same open orders.
 * PreencheInsumos appends to ItensDeEstoque rather than replacing it, so that list must exist
 * before the call.
 */
using System.Linq;
using Constants.VO;
using DataAccess.DBView;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class OrdensDeServicosMDTOReader
    {
        /// <summary>The open service orders ("Em Aberto"), the ones the field app works on.</summary>
        private IQueryable<OrdemDeServicoEntity> OrdensEmAberto => Db.GetTable<OrdemDeServicoEntity>().Where(o => o.Situacao == "Em Aberto");

        private void PreencheOrdens(ref OrdensDeServicosMDTO ordens)
        {
            // Orders sort by planned start date, with Id breaking ties so the order is stable.
            ordens.Ordens = OrdensEmAberto.OrderBy(o => o.DataExecucaoInicial).ThenBy(o => o.Id).Select(o => new OrdensDeServicosMDTO.Ordem
            {
                Id = o.Id, Numero = o.Numero, Safra = o.Safra, DataDeEmissao = o.DataDeEmissao, DataExecucaoInicial = o.DataExecucaoInicial, DataExecucaoFinal = o.DataExecucaoFinal,
                IdFazenda = o.IdFazenda, IdOperacaoAgricola = o.IdOperacaoAgricola, IdCultura = o.IdCultura, AreaTotal = o.AreaTotal, Observacao = o.Observacao
            }).ToList();
        }

        private void PreencheOperadores(ref OrdensDeServicosMDTO ordens)
        {
            // Inner joins drop links to missing operators. An operator on several open orders gets
            // one row per order.
            ordens.Operadores = (from ordem in OrdensEmAberto
                                 join o in Db.GetTable<OperadorDeOrdemDeServicoEntity>() on ordem.Id equals o.IdOrdemDeServico
                                 join operador in Db.GetTable<OperadorEntity>() on o.IdOperador equals operador.Id
                                 orderby o.Id
                                 select new OrdensDeServicosMDTO.Operador { IdOrdem = ordem.Id, IdOperador = operador.Id, Nome = operador.Nome }).ToList();
        }

        private void PreencheEquipamentos(ref OrdensDeServicosMDTO ordens)
        {
            // Equipment comes from the fixed-asset items linked to the order. An order-machine
            // link whose asset is missing is dropped.
            ordens.Equipamentos = (from ordem in OrdensEmAberto
                                   join m in Db.GetTable<MaquinaDeOrdemDeServicoEntity>() on ordem.Id equals m.IdOrdemDeServico
                                   join item in Db.GetTable<ItemDeImobilizadoEntity>() on m.IdItemDeImobilizado equals item.Id
                                   orderby m.Id
                                   select new OrdensDeServicosMDTO.Equipamento
                                   {
                                       // ConsomeCombustivel is passed through so the app can tell
                                       // which machines take fuel readings.
                                       IdOrdem = ordem.Id, IdItemDeImobilizado = item.Id, Codigo = item.Codigo, Descricao = item.Descricao, ConsomeCombustivel = item.ConsomeCombustivel
                                   }).ToList();
        }

        private void PreencheLavouras(ref OrdensDeServicosMDTO ordens)
        {
            // Sorted by order and then Sequencia, so each order's fields come out in their set
            // sequence.
            ordens.Lavouras = (from ordem in OrdensEmAberto
                               join l in Db.GetTable<LavouraDeOrdemDeServicoEntity>() on ordem.Id equals l.IdOrdemDeServico
                               orderby ordem.Id, l.Sequencia
                               select new OrdensDeServicosMDTO.Lavoura { IdOrdem = ordem.Id, IdLavoura = l.IdLavoura, Sequencia = l.Sequencia, Area = l.Area }).ToList();
        }

        /// <summary>The inputs of the open orders; their stock items go to ItensDeEstoque (the fuels are added after them).</summary>
        private void PreencheInsumos(ref OrdensDeServicosMDTO ordens)
        {
            ordens.Insumos = (from ordem in OrdensEmAberto
                              join i in Db.GetTable<InsumoDeOrdemDeServicoEntity>() on ordem.Id equals i.IdOrdemDeServico
                              orderby i.Id
                              select new OrdensDeServicosMDTO.Insumo { IdOrdem = ordem.Id, IdItemDeEstoque = i.IdItemDeEstoque, Dose = i.Dose, QuantidadeTotal = i.QuantidadeTotal }).ToList();
            // Distinct gives each stock item once even when several inputs use it. Inputs on items
            // 5, 5 and 9 give [5, 9], which the next query uses as its id list.
            var idsItens = ordens.Insumos.Select(i => i.IdItemDeEstoque).Distinct().ToList();
            // AddRange appends, so calling this twice duplicates the stock items. IsCombustivel is
            // false here, and the list is sorted by name.
            ordens.ItensDeEstoque.AddRange(Db.GetTable<ItemDeEstoqueEntity>().Where(item => idsItens.Contains(item.Id)).OrderBy(item => item.Nome)
                .Select(item => new OrdensDeServicosMDTO.ItemDeEstoque { Id = item.Id, IdUnidadeDeMedida = item.IdUnidade, Nome = item.Nome, IsCombustivel = false }).ToList());
        }

        /// <summary>What was taken from and returned to stock for each input of the open orders (view_retiradaDeInsumo).</summary>
        private void PreencheMovimentosDeInsumos(ref OrdensDeServicosMDTO ordens)
        {
            ordens.MovimentosDeInsumos = (from ordem in OrdensEmAberto
                                          join r in Db.GetTable<RetiradaDeInsumoDBView>() on ordem.Id equals r.IdOrdemDeServico
                                          select new OrdensDeServicosMDTO.MovimentoDeInsumo
                                          {
                                              // One row per view row for each open order, with no
                                              // ordering applied.
                                              IdOrdem = ordem.Id, IdItemDeEstoque = r.IdItemDeEstoque, QuantidadeRetirada = r.QuantidadeRetirada, QuantidadeDevolvida = r.QuantidadeDevolvida
                                          }).ToList();
        }
    }
}
