/*
 * Defines composable queries for material requisitions: headers with their storage place name,
 * items with their stock item name, stock movements with item names, and the crop fields and plots
 * of the service orders linked to each requisition. The plot query is built on the field query, so
 * both return the same rows.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class RequisicaoDeMaterialReader
    {
        /// <summary>
        /// Inner join, so a requisition whose storage place row does not exist is left out.
        /// </summary>
        private IQueryable<RequisicaoDeMaterialDTO> QueryRequisicoes =>
            from r in Db.GetTable<RequisicaoDeMaterialEntity>()
            join local in Db.GetTable<LocalDeArmazenagemEntity>() on r.IdLocalDeArmazenagem equals local.Id
            select new RequisicaoDeMaterialDTO
            {
                Id = r.Id, TimeStamp = r.TimeStamp, IdLocalDeArmazenagem = r.IdLocalDeArmazenagem, NomeDoLocalDeArmazenagem = local.Nome, IdCentroDeCusto = r.IdCentroDeCusto,
                NomeRequisitante = r.NomeRequisitante, IdAprovador = r.IdAprovador, IdAnoAgricola = r.IdAnoAgricola, DataDeEmissao = r.DataDeEmissao, Situacao = r.Situacao,
                Observacao = r.Observacao, Origem = r.Origem
            };

        /// <summary>
        /// Inner join on the stock item, so items without a matching stock item are left out.
        /// </summary>
        private IQueryable<RequisicaoDeMaterialDTO.Item> QueryItens =>
            from i in Db.GetTable<ItemDeRequisicaoDeMaterialEntity>()
            join item in Db.GetTable<ItemDeEstoqueEntity>() on i.IdItemDeEstoque equals item.Id
            select new RequisicaoDeMaterialDTO.Item
            {
                Id = i.Id, IdRequisicaoDeMaterial = i.IdRequisicaoDeMaterial, IdItemDeEstoque = i.IdItemDeEstoque, NomeDoItemDeEstoque = item.Nome, IdUnidadeDeMedida = i.IdUnidadeDeMedida,
                Quantidade = i.Quantidade, Destino = i.Destino, IdItemDeImobilizado = i.IdItemDeImobilizado, LeituraHorimetro = i.LeituraHorimetro, Especialidade = i.Especialidade,
                IdContaDebito = i.IdContaDebito, NumeroDoLote = i.NumeroDoLote
            };

        /// <summary>Os movimentos de estoque (as retiradas) lançados pelas requisições.</summary>
        private IQueryable<RequisicaoDeMaterialDTO.Movimento> QueryMovimentos =>
            from m in Db.GetTable<MovimentoDeEstoque>()
            join item in Db.GetTable<ItemDeEstoqueEntity>() on m.IdItem equals item.Id
            select new RequisicaoDeMaterialDTO.Movimento
            {
                // No filter on Origem or IdOrigem is applied here, so any stock movement with a
                // matching item is returned.
                IdMovimento = m.Id, Origem = m.Origem, IdOrigem = m.IdOrigem, DataReferencia = m.DataReferencia, IdItem = m.IdItem, NomeDoItem = item.Nome,
                Natureza = m.Natureza, Quantidade = m.Quantidade, Valor = m.Valor
            };

        /// <summary>Os talhões das lavouras de cada ordem de serviço ligada a uma requisição (IdOrdem é o vínculo requisição-ordem).</summary>
        private IQueryable<TalhaoDeOrdem> QueryTalhoes =>
            from l in QueryLavouras
            select new TalhaoDeOrdem { IdRequisicao = l.IdRequisicao, IdOrdem = l.IdOrdem, Codigo = l.CodigoDoTalhao };

        /// <summary>
        /// Inner joins run from the requisition-order link to the order's fields, then to each
        /// field and its plot. A field whose IdTalhao is null matches no plot and is left out.
        /// IdOrdem is the link row's Id, not the service order's id.
        /// </summary>
        private IQueryable<RequisicaoDeMaterialDTO.Lavoura> QueryLavouras =>
            from ordem in Db.GetTable<OrdemDeServicoDeRequisicaoDeMaterialEntity>()
            join lavouraDaOrdem in Db.GetTable<LavouraDeOrdemDeServicoEntity>() on ordem.IdOrdemDeServico equals lavouraDaOrdem.IdOrdemDeServico
            join lavoura in Db.GetTable<Lavoura>() on lavouraDaOrdem.IdLavoura equals lavoura.Id
            join talhao in Db.GetTable<Talhao>() on lavoura.IdTalhao equals (int?)talhao.Id
            select new RequisicaoDeMaterialDTO.Lavoura
            {
                // There is one row per requisition, linked order and field, so a field on two
                // linked orders appears twice.
                IdRequisicao = ordem.IdRequisicaoDeMaterial, IdOrdem = ordem.Id, IdLavoura = lavouraDaOrdem.IdLavoura, CodigoDoTalhao = talhao.Codigo, Area = lavouraDaOrdem.Area
            };
    }
}
