/*
 * Builds a purchase-order item report restricted to the companies returned by
 * ListaIdsDasEmpresasPermitidas. QueryItens joins the item view to the order table and projects
 * each row into a report Item. ListaItens narrows that query by company, status and optional
 * dates, runs it, splits the rows by SaldoAReceber in memory, and stores the date-sorted list on
 * the relatorio field before returning it. The database context and repository come from fields
 * set when the reader is constructed.
 */
using DataTransfer.DBView;
using DataAccess.Context;
using Domain.interfaces;
using System.Linq;
using System;
using DataTransfer.DTO;
using DataAccess.DBView;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.Reader
{
    public class ItensDeOrdensDeCompraReader : BasicReader
    {
        /// <summary>
        /// Context obtained once per reader instance from WorkingUnit; every query built by
        /// QueryItens runs against it.
        /// </summary>
        private readonly AppDataContext db = WorkingUnit.GetDb();
        private readonly IRepositorio repositorio = new Repositorio();
        /// <summary>
        /// One DTO per reader: each ListaItens call replaces its Itens and returns this same
        /// object, so an earlier result held by a caller changes with the next call.
        /// </summary>
        private readonly ItensDeOrdensDeCompraDTO relatorio = new ItensDeOrdensDeCompraDTO();

        /// <summary>
        /// Deferred query rebuilt on each access; nothing hits the database until ListaItens
        /// materializes it.
        /// </summary>
        private IQueryable<ItensDeOrdensDeCompraDTO.Item> QueryItens
        {
            get
            {
                // Inner join on IdOrdem = Id, so items whose order row is absent from
                // OrdemDeCompraEntity are dropped; every projected value comes from the item view,
                // and the order side only decides whether a row survives.
                return db.GetTable<DataAccess.DBView.ItemDeOrdemDeCompraDBView>().Join(
                        db.GetTable<OrdemDeCompraEntity>(),
                        item  => item.IdOrdem,
                        ordem => ordem.Id,
                        (item , ordem) => new ItensDeOrdensDeCompraDTO.Item() {
                            AbreviaturaDaUnidadeDeMedida  = item.AbreviaturaDaUnidadeDeMedida ,
                            Aplicacao                     = item.Aplicacao                ,
                            CodigoDeFrota                 = item.CodigoDeFrota            ,
                            DataDeElaboracao              = item.DataDeElaboracao         ,
                            DescricaoDoBem                = item.DescricaoDoBem           ,
                            Destino                       = item.Destino                  ,
                            EnderecoDeEntrega             = item.EnderecoDeEntrega        ,
                            IdEmpresa                     = item.IdEmpresa                ,
                            IdFornecedor                  = item.IdFornecedor             ,
                            IdItemDeEstoque               = item.IdItemDeEstoque          ,
                            IdItemDeImobilizado           = item.IdItemDeImobilizado      ,
                            IdItemDeOrdem                 = item.IdItemDeOrdem            ,
                            IdMoeda                       = item.IdMoeda                  ,
                            IdOrdem                       = item.IdOrdem                  ,
                            IdUnidadeDeMedida             = item.IdUnidadeDeMedida        ,
                            Multiplo                      = item.Multiplo                 ,
                            NomeDaCultura                 = item.NomeDaCultura            ,
                            NomeDaEmpresa                 = item.NomeDaEmpresa            ,
                            NomeDaMoeda                   = item.NomeDaMoeda              ,
                            NomeDaUnidadeDeNegocio        = item.NomeDaUnidadeDeNegocio   ,
                            NomeDoAnoAgricola             = item.NomeDoAnoAgricola        ,
                            NomeDoFornecedor              = item.NomeDoFornecedor         ,
                            NomeDoGrupo                   = item.NomeDoGrupo              ,
                            NomeDoItem                    = item.NomeDoItem               ,
                            NomeFantasiaDoFornecedor      = item.NomeFantasiaDoFornecedor ,
                            NumeroDoPedido                = item.NumeroDoPedido           ,
                            PrazoDeEntrega                = item.PrazoDeEntrega           ,
                            PrecoUnitario                 = item.PrecoUnitario            ,
                            Prioridade                    = item.Prioridade               ,
                            QuantidadePedida              = item.QuantidadePedida         ,
                            QuantidadeRecebida            = item.QuantidadeRecebida       ,
                            Situacao                      = item.Situacao                 ,
                            Titulo                        = item.Titulo                   ,
                            UnidadeDeTrabalho             = item.UnidadeDeTrabalho        ,
                            ValorBruto                    = item.ValorBruto               ,
                            ValorDaMercadoriaRecebida     = item.ValorDaMercadoriaRecebida,
                            ValorDoDesconto               = item.ValorDoDesconto          ,
                            ValorLiquido                  = item.ValorLiquido             ,
                            ValorUnitarioMedio            = item.ValorUnitarioMedio       ,
                        }
                    );
            }
        }

        /// <summary>
        /// Each date bound applies only when its flag is true, and both are inclusive; comSaldo and
        /// semSaldo choose which receivable balances are kept.
        /// </summary>
        public ItensDeOrdensDeCompraDTO ListaItens(bool filtraDataInicial, DateTime dataInicial, bool filtraDataFinal, DateTime dataFinal, bool comSaldo, bool semSaldo)
        {
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            // A false flag turns its date clause into true, so for example filtraDataFinal false
            // ignores dataFinal entirely; the comparisons include time of day, so a final bound at
            // midnight leaves out later times that day.
            var itensQuery = QueryItens
                .Where(item
                        => idsEmpresas.Contains(item.IdEmpresa)
                        && item.Situacao == 1
                        && (!filtraDataInicial || item.DataDeElaboracao >= dataInicial)
                        && (!filtraDataFinal || item.DataDeElaboracao <= dataFinal)
                    );
            // The query executes here; the balance split below runs on the materialized list
            // rather than in SQL.
            var itens = itensQuery.ToList();
            // Items with SaldoAReceber 5, 0 and -2 give all three when both flags are set, one
            // with only comSaldo, two with only semSaldo, and none when neither is set, even
            // though the query above has already run.
            if (comSaldo & semSaldo)
                relatorio.Itens = itens.OrderBy(i => i.DataDeElaboracao).ToList();
            else if (comSaldo)
                relatorio.Itens = itens.Where(i => i.SaldoAReceber > 0).OrderBy(i => i.DataDeElaboracao).ToList();
            else if (semSaldo)
                relatorio.Itens = itens.Where(i => i.SaldoAReceber <= 0).OrderBy(i => i.DataDeElaboracao).ToList();
            else
                relatorio.Itens = new System.Collections.Generic.List<ItensDeOrdensDeCompraDTO.Item>();

            // The shared relatorio instance, not a new object.
            return relatorio;
        }
    }
}
