/*
 * Reads purchase requisitions as DTOs that combine the requisition table with item counts and
 * purchase-situation counts. QueryRequisicoes inner-joins the requisition table with both count
 * views, so a requisition missing from either view is never returned. ConsultaRequisicao loads one
 * requisition with all its items, while ListaRequisicoesEmAberto loads the open ones of a company
 * with only their not-fully-ordered items. Both methods then fill in company, cost centre and user
 * names through repositorio, and ListaNomesDeSolicitantes lists recent requester names.
 */
using DataAccess.Context;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.Administracao;
using Domain.ContabilidadeGerencial;
using Domain.interfaces;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System;

namespace DataAccess.Reader
{
    public partial class RequisicaoDeCompraReader : BasicReader
    {
        /// <summary>
        /// Source of company, cost centre, user and system parameter lookups for the name fields.
        /// </summary>
        private readonly IRepositorio repositorio = new Repositorio();

        private IQueryable<RequisicaoDeCompraDTO> QueryRequisicoes
        {
            get
            {
                return Db.GetTable<RequisicaoDeCompraEntity>()
                    .Join(Db.GetTable<ContagensPorRequisicaoDeCompraDBView>(),
                          requisicao => requisicao.Id,
                          contagem => contagem.IdRequisicao,
                          (requisicao, contagem) => new { requisicao, contagem })
                    .Join(Db.GetTable<SituacaoDeCompraPorRequisicaoDBView>(),
                          h => h.requisicao.Id,
                          situacaoDeCompra => situacaoDeCompra.IdRequisicao,
                          (h, situacaoDeCompra) =>
                              new RequisicaoDeCompraDTO
                              {
                                  Data = h.requisicao.Data,
                                  Id = h.requisicao.Id,
                                  IdCentroDeCusto = h.requisicao.IdCentroDeCusto,
                                  IdEmpresa = h.requisicao.IdEmpresa,
                                  IdUsuario = h.requisicao.IdUsuario,
                                  IsCompraEncerradaManualmente = h.requisicao.IsCompraEncerradaManualmente,
                                  NomeDoSolicitante = h.requisicao.NomeDoSolicitante,
                                  NumeroDeItens = h.contagem.NumeroDeItens,
                                  NumeroDeItensNaoPedidos = situacaoDeCompra.NumeroDeItensNaoPedidos,
                                  NumeroDeItensParcialmentePedidos = situacaoDeCompra.NumeroDeItensParcialmentePedidos,
                                  NumeroDeItensTotalmentePedidos = situacaoDeCompra.NumeroDeItensTotalmentePedidos,
                                  SituacaoDaRequisicao = h.requisicao.SituacaoDaRequisicao,
                                  TimeStamp = h.requisicao.TimeStamp,
                                  Titulo = h.requisicao.Titulo,
                              });
            }
        }

        public RequisicaoDeCompraDTO ConsultaRequisicao(int idRequisicao)
        {
            // Returns null when no requisition matches, so callers must check before use.
            var requisicao = QueryRequisicoes.FirstOrDefault(r => r.Id == idRequisicao);

            if (requisicao == null)
                return null;

            // All items of the requisition, ordered by Id, with no filter on how much was already
            // ordered.
            requisicao.Itens = QueryItens.Where(i => i.IdRequisicaoDeCompra == idRequisicao).OrderBy(i => i.Id).ToList();
            requisicao.NomeDaEmpresa = repositorio.Empresas.ConsultaEmpresa(requisicao.IdEmpresa)?.RazaoSocial;
            // A requisition without a cost centre is looked up as id 0; the ?. leaves the name
            // null when the lookup returns nothing.
            requisicao.NomeDoCentroDeCusto = repositorio.CentrosDeCustos.Consulta(requisicao.IdCentroDeCusto.GetValueOrDefault())?.Nome;
            requisicao.NomeDoUsuario = repositorio.Usuarios.Consulta(requisicao.IdUsuario)?.Nome;

            return requisicao;
        }

        public List<RequisicaoDeCompraDTO> ListaRequisicoesEmAberto(int idEmpresa)
        {
            int diasValidadeRequisicao = repositorio.ParametrosDeSistema.ValorDeParametroAsInt("VALIDADE_REQUISICAO_DE_COMPRA");
            // Example: a parameter of 30 gives a cutoff 30 days before today, and requisitions
            // dated on or after it stay in the list.
            DateTime dataMinima = DateTime.Today.AddDays(-diasValidadeRequisicao);

            // Open means approved, not closed by hand, within the validity window, and with fewer
            // fully ordered items than total items.
            IQueryable<RequisicaoDeCompraDTO> queryRequisicoes = QueryRequisicoes.Where(requisicao => requisicao.IdEmpresa == idEmpresa &&
                requisicao.SituacaoDaRequisicao == "Aprovada" && !requisicao.IsCompraEncerradaManualmente && requisicao.Data >= dataMinima
                && requisicao.NumeroDeItensTotalmentePedidos < requisicao.NumeroDeItens);
            var requisicoes = queryRequisicoes.ToList();
            var idsRequisicoes = requisicoes.Select(r => r.Id).ToList();

            // One query fetches the items of all listed requisitions, keeping only those with
            // quantity still to order; the lookup gives an empty list for a requisition with none.
            var itens = QueryItens.Where(item => idsRequisicoes.Contains(item.IdRequisicaoDeCompra) && item.QuantidadePedida < item.Quantidade)
                .ToLookup(i => i.IdRequisicaoDeCompra);

            foreach (var requisicao in requisicoes)
                requisicao.Itens = itens[requisicao.Id].ToList();

            // Companies, cost centres and users are each loaded in one batch and matched in
            // memory; a requisition whose id has no match keeps its name unset.
            var empresasPorIds = repositorio.Empresas.ListaEmpresas().ToDictionary(e => e.Id);
            foreach (var requisicao in requisicoes)
            {
                if (!empresasPorIds.ContainsKey(requisicao.IdEmpresa))
                    continue;

                requisicao.NomeDaEmpresa = empresasPorIds[requisicao.IdEmpresa].RazaoSocial;
            }

            // Only the distinct cost centre ids actually used are requested, and requisitions with
            // no cost centre are skipped.
            List<int> idsDosCentrosDeCustos =
                requisicoes.Where(i => i.IdCentroDeCusto.HasValue).Select(i => i.IdCentroDeCusto.Value).Distinct().ToList();

            var centrosDeCustosPorIds = repositorio.CentrosDeCustos.Lista(idsDosCentrosDeCustos).ToDictionary(c => c.Id);
            foreach (var requisicao in requisicoes)
            {
                if (!requisicao.IdCentroDeCusto.HasValue)
                    continue;

                if(!centrosDeCustosPorIds.ContainsKey(requisicao.IdCentroDeCusto.Value))
                    continue;

                requisicao.NomeDoCentroDeCusto = centrosDeCustosPorIds[requisicao.IdCentroDeCusto.Value].Nome;
            }

            var usuariosPorIds = repositorio.Usuarios.ListaUsuarios().ToDictionary(u => u.Id);
            foreach (RequisicaoDeCompraDTO requisicao in requisicoes)
            {
                if (!usuariosPorIds.ContainsKey(requisicao.IdUsuario))
                    continue;

                requisicao.NomeDoUsuario = usuariosPorIds[requisicao.IdUsuario].Nome;
            }

            return requisicoes;
        }

        public List<string> ListaNomesDeSolicitantes()
        {
            List<int> idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

            // Requester names from requisitions of permitted companies dated within the last 90
            // days, excluding null and empty names.
            IQueryable<string> query = Db.GetTable<RequisicaoDeCompraEntity>()
                .Where(requisicao => idsEmpresas.Contains(requisicao.IdEmpresa) && requisicao.Data >= DateTime.Today.AddDays(-90)
                    && requisicao.NomeDoSolicitante != null && requisicao.NomeDoSolicitante != "")
                .OrderBy(requisicao => requisicao.NomeDoSolicitante)
                .Select(requisicao => requisicao.NomeDoSolicitante);

            // Distinct returns each requester name once, however many requisitions carry it.
            return query.Distinct().ToList();
        }
    }
}
