/*
 * Builds the purchase requisition listing for the companies the user may access. ListaRequisicoes
 * fills the shared requisicoes object in a fixed order: it queries the rows, then adds display
 * names and the dates of the last order and last delivery, then derives the purchase and delivery
 * status of each row, and then filters by those statuses in memory. After that it attaches linked
 * fixed-asset items and calls Normaliza. The attaching step reads requisicoes.Itens, so it must
 * run after Itens is assigned.
 */
using Domain.Administracao;
using Domain.Contabilidade;
using Domain.ContabilidadeGerencial;
using Domain.interfaces;
using DataTransfer.DTO;
using DataTransfer.DTO.Lookups;
using DataTransfer.Lookups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using Domain.Compras;
using System.Data.Linq;
using DataAccess.DBView;

namespace DataAccess.Reader
{
    public partial class RequisicoesDeComprasReader : BasicReader
    {
        readonly IRepositorio repositorio = new Context.Repositorio();

        /// <summary>
        /// Instance field that each call to ListaRequisicoes overwrites and returns, so repeated
        /// calls on one reader share and hand back the same object.
        /// </summary>
        readonly RequisicoesDeComprasDTO requisicoes = new RequisicoesDeComprasDTO();

        public RequisicoesDeComprasDTO ListaRequisicoes(FiltroDeRequisicoesDeComprasDTO filtro)
        {
            var idsEmpresasPermitidas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

            requisicoes.Itens = recuperaItens(filtro, idsEmpresasPermitidas);

            // Runs after Itens is assigned because carregaItensDeImobilizadoVinculados walks
            // requisicoes.Itens, which includes only rows that survived the in-memory status
            // filters.
            carregaItensDeImobilizadoVinculados(recuperaItensDeImobilizadoVinculados(filtro, idsEmpresasPermitidas));

            requisicoes.Normaliza();

            return requisicoes;
        }

        List<RequisicoesDeComprasDTO.Item> recuperaItens(FiltroDeRequisicoesDeComprasDTO filtro, IEnumerable<int> idsEmpresasPermitidas)
        {
            var itens = GeraQueryDeRequisicoes(filtro, idsEmpresasPermitidas).ToList();

            // Returning early also keeps Min and Max below from throwing on an empty list.
            if (!itens.Any())
                return itens;

            //Enriquece os dados
            var menorIdRequisicao = itens.Min(i => i.IdRequisicao);
            var maiorIdRequisicao = itens.Max(i => i.IdRequisicao);

            #region informações de 1 para 1
            {
                var empresas = repositorio.Empresas.ListaEmpresas().ToDictionary(e => e.Id);
                foreach (var item in itens)
                {
                    // A row whose company is missing from the lookup keeps its default name rather
                    // than causing an exception.
                    if (!empresas.ContainsKey(item.IdEmpresa))
                        continue;

                    item.NomeDaEmpresa = empresas[item.IdEmpresa].RazaoSocial;
                }
            }
            
            {
                // Only the distinct cost centres actually referenced are requested, and rows with
                // no cost centre are skipped.
                var idsCentrosDeCustoVinculados = itens.Where(i => i.IdCentroDeCusto.HasValue).Select(i => i.IdCentroDeCusto.Value).Distinct().ToList();
                var centrosDeCustos = repositorio.CentrosDeCustos.Lista(idsCentrosDeCustoVinculados).ToDictionary(c => c.Id);
                foreach (var item in itens)
                {
                    if (!item.IdCentroDeCusto.HasValue)
                        continue;

                    if (!centrosDeCustos.ContainsKey(item.IdCentroDeCusto.Value))
                        continue;

                    item.NomeDoCentroDeCusto = centrosDeCustos[item.IdCentroDeCusto.Value].Nome;
                }
            }

            {
                var usuarios = repositorio.Usuarios.ListaUsuarios().ToDictionary(u => u.Id);
                foreach (var item in itens)
                {
                    if (!usuarios.ContainsKey(item.IdUsuario))
                        continue;

                    item.NomeDoUsuario = usuarios[item.IdUsuario].Nome;
                }
            }

            {
                // The id range can include requisitions that are not in the list, for example ids
                // 5 and 9 also match 6 to 8. Those extra rows are loaded but never looked up.
                // ToDictionary throws if the view returns two rows for the same requisition id.
                var consultaUltimaOrdem = Db.GetTable<UltimaOrdemDeCompraPorRequisicaoDBView>().Where(ultimaOrdem => ultimaOrdem.IdRequisicaoDeCompra >= menorIdRequisicao && ultimaOrdem.IdRequisicaoDeCompra <= maiorIdRequisicao);

                var ultimaOrdemPorRequisicao = consultaUltimaOrdem.ToDictionary(e => e.IdRequisicaoDeCompra);
                foreach (var req in itens)
                {
                    if (!ultimaOrdemPorRequisicao.ContainsKey(req.IdRequisicao))
                        continue;

                    req.DataDaUltimaOrdem = ultimaOrdemPorRequisicao[req.IdRequisicao].DataDeElaboracao;
                }
            }
            #endregion

            #region itens vinculados à requisição
            {
                var consultaUltimaEntrega = Db.GetTable<UltimaEntregaDeCompraPorRequisicaoDBView>().Where(ultimaEntrega => ultimaEntrega.IdRequisicaoDeCompra >= menorIdRequisicao && ultimaEntrega.IdRequisicaoDeCompra <= maiorIdRequisicao);

                var ultimaEntregaPorRequisicao = consultaUltimaEntrega.ToDictionary(e => e.IdRequisicaoDeCompra);
                foreach (var req in itens)
                {
                    if (!ultimaEntregaPorRequisicao.ContainsKey(req.IdRequisicao))
                        continue;

                    req.DataDaUltimaEntrega = ultimaEntregaPorRequisicao[req.IdRequisicao].DataDeEntrega;
                }
            }
            #endregion

            #region itens calculados em C#
            // A manual closure overrides the counts. Otherwise, with 3 items: 3 not approved gives
            // "Não iniciada", 1 fully approved gives "Em andamento", and 3 fully approved gives
            // "Concluída".
            foreach (var item in itens)
            {
                if (item.IsCompraEncerradaManualmente)
                    item.SituacaoDaCompra = "Encerrada";
                else if (item.NumeroDeItensNaoAprovados == item.NumeroDeItens)
                    item.SituacaoDaCompra = "Não iniciada";
                else if (item.NumeroDeItensTotalmenteAprovados != item.NumeroDeItens)
                    item.SituacaoDaCompra = "Em andamento";
                else
                    item.SituacaoDaCompra = "Concluída";
            }


            // Same rules as the purchase status, but based on received counts. For example, 2 of 3
            // items fully received gives "Em andamento".
            foreach (var item in itens)
            {
                if (item.IsCompraEncerradaManualmente)
                    item.SituacaoDaEntrega = "Encerrada";
                else if (item.NumeroDeItensNaoRecebidos == item.NumeroDeItens)
                    item.SituacaoDaEntrega = "Não iniciada";
                else if (item.NumeroDeItensTotalmenteRecebidos != item.NumeroDeItens)
                    item.SituacaoDaEntrega = "Em andamento";
                else
                    item.SituacaoDaEntrega = "Concluída";
            }
            #endregion

            #region filtros que ficam na memória
            // Statuses are computed in C#, so this filter can only run in memory, after the query.
            // It matches the exact literals assigned above, so changing one of those strings means
            // changing it here too.
            if (filtro.IsFiltrarSituacoesDasCompras)
            {
                var itensFiltrados = itens.Where(item =>
                {
                    // If the filter flag is on but no status flag is set, every row is dropped.
                    return (filtro.IsConsiderarComprasNaoIniciadas && item.SituacaoDaCompra == "Não iniciada") ||
                           (filtro.IsConsiderarComprasEmAndamento && item.SituacaoDaCompra == "Em andamento") ||
                           (filtro.IsConsiderarComprasConcluidas && item.SituacaoDaCompra == "Concluída") ||
                           (filtro.IsConsiderarComprasEncerradas && item.SituacaoDaCompra == "Encerrada");
                });

                itens = itensFiltrados.ToList();
            }

            // Runs on the list already narrowed by the purchase-status filter, so a row must pass
            // both filters to remain.
            if (filtro.IsFiltrarSituacoesDasEntregas)
            {
                var itensFiltrados = itens.Where(item =>
                {
                    return (filtro.IsConsiderarEntregasNaoIniciadas && item.SituacaoDaEntrega == "Não iniciada") ||
                           (filtro.IsConsiderarEntregasEmAndamento && item.SituacaoDaEntrega == "Em andamento") ||
                           (filtro.IsConsiderarEntregasConcluidas && item.SituacaoDaEntrega == "Concluída") ||
                           (filtro.IsConsiderarEntregasEncerradas && item.SituacaoDaEntrega == "Encerrada");
                });

                itens = itensFiltrados.ToList();
            }
            #endregion

            return itens;
        }

        private void carregaItensDeImobilizadoVinculados(IEnumerable<RequisicoesDeComprasDTO.ItemDeImobilizadoVinculado> queryItensDeImobilizado)
        {
            // The lookup groups linked assets by requisition id, so one requisition can carry
            // several items.
            var itensVinculados = queryItensDeImobilizado.ToLookup(i => i.IdRequisicao);

            foreach (var item in requisicoes.Itens)
            {
                // A requisition with no linked assets gets null, not an empty list, so consumers
                // must check for null.
                item.ItensDeImobilizadoVinculados = itensVinculados.Contains(item.IdRequisicao) ?
                    itensVinculados[item.IdRequisicao].ToList() : null;
            }
        }
    }
}
