/*
 * Builds the queries for the purchase requisitions list. One query returns the requisitions of the
 * given companies, joined to two database views of per-requisition item counts. The other returns
 * the fixed assets named on the items of the requisitions held in requisicoes.Itens.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class RequisicoesDeComprasReader
    {
        /// <summary>The purchase requisitions of the permitted companies, with their item counts (view_contagensPorRequisicaoDeCompra) and
        /// how many of them are approved/received (view_situacaoDeCompraPorRequisicao).</summary>
        private IQueryable<RequisicoesDeComprasDTO.Item> GeraQueryDeRequisicoes(FiltroDeRequisicoesDeComprasDTO filtro, IEnumerable<int> idsEmpresasPermitidas)
        {
            // ToList enumerates the given ids once, and Contains on that list becomes the company
            // filter. An empty list yields no requisitions.
            var idsEmpresas = idsEmpresasPermitidas.ToList();
            // Both views are inner-joined, so a requisition missing from either view is left out
            // of the result.
            return from requisicao in Db.GetTable<RequisicaoDeCompraEntity>()
                   join contagem in Db.GetTable<ContagensPorRequisicaoDeCompraDBView>() on requisicao.Id equals contagem.IdRequisicao
                   join situacao in Db.GetTable<SituacaoDeCompraPorRequisicaoDBView>() on requisicao.Id equals situacao.IdRequisicao
                   where idsEmpresas.Contains(requisicao.IdEmpresa)
                   select new RequisicoesDeComprasDTO.Item
                   {
                       IdRequisicao = requisicao.Id, Data = requisicao.Data, Titulo = requisicao.Titulo, SituacaoDaRequisicao = requisicao.SituacaoDaRequisicao,
                       NomeDoSolicitante = requisicao.NomeDoSolicitante, IdEmpresa = requisicao.IdEmpresa, IdCentroDeCusto = requisicao.IdCentroDeCusto,
                       IdUsuario = requisicao.IdUsuario, IsCompraEncerradaManualmente = requisicao.IsCompraEncerradaManualmente, NumeroDeItens = contagem.NumeroDeItens,
                       NumeroDeItensNaoAprovados = situacao.NumeroDeItensNaoAprovados, NumeroDeItensTotalmenteAprovados = situacao.NumeroDeItensTotalmenteAprovados,
                       NumeroDeItensNaoRecebidos = situacao.NumeroDeItensNaoRecebidos, NumeroDeItensTotalmenteRecebidos = situacao.NumeroDeItensTotalmenteRecebidos
                   };
        }

        /// <summary>The fixed assets named on the items of the same requisitions (one line per requisition and asset).</summary>
        private IQueryable<RequisicoesDeComprasDTO.ItemDeImobilizadoVinculado> recuperaItensDeImobilizadoVinculados(FiltroDeRequisicoesDeComprasDTO filtro, IEnumerable<int> idsEmpresasPermitidas)
        {
            // The requisition ids come from requisicoes.Itens, not from filtro or the company
            // list. That list must therefore be filled before this runs, or no assets are found.
            var idsRequisicoes = requisicoes.Itens.Select(i => i.IdRequisicao).ToList();
            // IdItemDeImobilizado is nullable, so items without an asset match no row and are
            // dropped. Distinct collapses several items of one requisition that name the same
            // asset into one line.
            return (from item in Db.GetTable<ItemDeRequisicaoDeCompraEntity>()
                    join imobilizado in Db.GetTable<ItemDeImobilizadoEntity>() on item.IdItemDeImobilizado equals (int?)imobilizado.Id
                    where idsRequisicoes.Contains(item.IdRequisicaoDeCompra)
                    select new RequisicoesDeComprasDTO.ItemDeImobilizadoVinculado
                    {
                        IdRequisicao = item.IdRequisicaoDeCompra, IdItemDeImobilizado = imobilizado.Id, Codigo = imobilizado.Codigo,
                        CodigoDeFrota = imobilizado.CodigoDeFrota, Descricao = imobilizado.Descricao
                    }).Distinct();
        }
    }
}
