/*
 * Builds OrdemDeServicoDTO objects together with their child sets: lavouras, insumos, maquinas,
 * operadores, apontamentos and apontamentos de mão de obra. Each child set comes from its own
 * IQueryable property over the shared Db context and is filtered by IdOrdemDeServico. ListaOrdens
 * loads many orders with one query per set and attaches the children through lookups.
 * ConsultaOrdem queries each set for a single order. Both methods sort the children the same way,
 * so callers get the same ordering from either one. ListaOrdensDaLavoura first collects the order
 * ids linked to a lavoura, then passes them to ListaOrdens.
 */
using DataTransfer.DTO;
using DataAccess.Context;
using DataAccess.DBView;
using DataAccess.Entity;
using static DataTransfer.DTO.OrdemDeServicoDTO;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class OrdemDeServicoReader : BasicReader
    {
        /// <summary>
        /// This is an inner join, so a machine row whose IdItemDeImobilizado matches no
        /// ItemDeImobilizadoEntity is dropped. Fleet code, fuel flag and description come from the
        /// item; the ids and TimeStamp come from the machine row.
        /// </summary>
        private IQueryable<Maquina> QueryMaquinas
        {
            get
            {
                var queryMaquinas = from maquina in Db.GetTable<MaquinaDeOrdemDeServicoEntity>()
                                    join itemDeImobilizado in Db.GetTable<ItemDeImobilizadoEntity>() on maquina.IdItemDeImobilizado equals itemDeImobilizado.Id
                                    select new Maquina
                                    {
                                        CodigoDeFrota = itemDeImobilizado.CodigoDeFrota,
                                        ConsomeCombustivel = itemDeImobilizado.ConsomeCombustivel,
                                        Descricao = itemDeImobilizado.Descricao,
                                        Id = maquina.Id,
                                        IdItemDeImobilizado = maquina.IdItemDeImobilizado,
                                        IdOrdemDeServico = maquina.IdOrdemDeServico,
                                        TimeStamp = maquina.TimeStamp
                                    };
                return queryMaquinas;
            }
        }

        private IQueryable<ApontamentoDeMaoDeObra> QueryApontamentosDeMaoDeObra
        {
            get
            {
                // Projects the view rows one to one and filters nothing; callers add the order
                // filter.
                return (from apontamento in Db.GetTable<ApontamentoDeMaoDeObraDBView>()
                        select new ApontamentoDeMaoDeObra
                        {
                            DataDeReferencia = apontamento.DataDeReferencia,
                            Id = apontamento.Id,
                            IdOrdemDeServico = apontamento.IdOrdemDeServico,
                            NumeroDeFuncionarios = apontamento.NumeroDeFuncionarios,
                            HorasTrabalhadas = apontamento.HorasTrabalhadas,
                            Meta = apontamento.Meta,
                            ProducaoTotal = apontamento.ProducaoTotal,
                            RemuneracaoPorUnidade = apontamento.RemuneracaoPorUnidade,
                            RemuneracaoPorUnidadeAcimaDaMeta = apontamento.RemuneracaoPorUnidadeAcimaDaMeta,
                            RemuneracaoTotal = apontamento.RemuneracaoTotal,
                        });
            }
        }
        public List<OrdemDeServicoDTO> ListaOrdensDaLavoura(int idLavoura)
        {
            // Distinct lists an order only once, even when it is linked to the lavoura more than
            // once.
            var idsOrdens = Db.GetTable<LavouraDeOrdemDeServicoEntity>().Where(l => l.IdLavoura == idLavoura).Select(l => l.IdOrdemDeServico).Distinct().ToList();
            return ListaOrdens(idsOrdens);
        }
        public List<OrdemDeServicoDTO> ListaOrdens(IEnumerable<int> idsOrdens)
        {
            // Each Contains becomes an SQL IN over idsOrdens, so that sequence is enumerated once
            // per query. An id with no matching order produces no DTO.
            var ordens = QueryOrdens.Where(o => idsOrdens.Contains(o.Id)).ToList();
            // This gives seven queries in total, one per set, instead of one per order; ToLookup
            // groups the rows in memory by order id.
            var lavouras = QueryLavouras.Where(l => idsOrdens.Contains(l.IdOrdemDeServico)).ToLookup(l => l.IdOrdemDeServico);
            var insumos = QueryInsumos.Where(i => idsOrdens.Contains(i.IdOrdemDeServico)).ToLookup(i => i.IdOrdemDeServico);
            var maquinas = QueryMaquinas.Where(m => idsOrdens.Contains(m.IdOrdemDeServico)).ToLookup(i => i.IdOrdemDeServico);
            var operadores = QueryOperadores.Where(o => idsOrdens.Contains(o.IdOrdemDeServico)).ToLookup(o => o.IdOrdemDeServico);
            var apontamentos = QueryApontamentos.Where(o => idsOrdens.Contains(o.IdOrdemDeServico)).ToLookup(a => a.IdOrdemDeServico);
            var apontamentosMaoDeObra = QueryApontamentosDeMaoDeObra.Where(o => idsOrdens.Contains(o.IdOrdemDeServico)).ToLookup(a => a.IdOrdemDeServico);
            foreach (var ordem in ordens)
            {
                // Indexing a lookup with a missing key returns an empty sequence, so an order
                // without children gets an empty list, not null.
                ordem.Lavouras = lavouras[ordem.Id].ToList();
                ordem.Insumos = insumos[ordem.Id].ToList();
                ordem.Maquinas = maquinas[ordem.Id].OrderBy(m => m.Id).ToList();
                ordem.Operadores = operadores[ordem.Id].OrderBy(o => o.Id).ToList();
                // Ties on end time are broken by Id, so the order of the list is stable.
                ordem.Apontamentos = apontamentos[ordem.Id].OrderBy(a => a.DataEHoraTermino).ThenBy(a=>a.Id).ToList();
                ordem.ApontamentosDeMaoDeObra = apontamentosMaoDeObra[ordem.Id].OrderBy(a=>a.DataDeReferencia).ThenBy(a=>a.Id).ToList();
            }
            return ordens;
        }
        public OrdemDeServicoDTO ConsultaOrdem(int idOrdem)
        {
            var ordem = QueryOrdens.FirstOrDefault(o => o.Id == idOrdem);
            // An unknown id returns null before any child query runs.
            if (ordem == null) return null;
            // Here the sorting runs in the database, matching the in-memory sorting in
            // ListaOrdens.
            ordem.Lavouras = QueryLavouras.Where(l => l.IdOrdemDeServico == idOrdem).ToList();
            ordem.Insumos = QueryInsumos.Where(i => i.IdOrdemDeServico == idOrdem).ToList();
            ordem.Maquinas = QueryMaquinas.Where(m => m.IdOrdemDeServico == idOrdem).OrderBy(m => m.Id).ToList();
            ordem.Operadores = QueryOperadores.Where(o => o.IdOrdemDeServico == idOrdem).OrderBy(o => o.Id).ToList();
            ordem.Apontamentos = QueryApontamentos.Where(a => a.IdOrdemDeServico == ordem.Id).OrderBy(a => a.DataEHoraTermino).ThenBy(a=>a.Id).ToList();
            ordem.ApontamentosDeMaoDeObra = QueryApontamentosDeMaoDeObra.Where(a => a.IdOrdemDeServico == ordem.Id).OrderBy(a => a.DataDeReferencia).ThenBy(a => a.Id).ToList();
            return ordem;
        }

    }
}
