/*
 * Reads grain classification tables, with their variables, parameters and deductions, from the
 * database through LINQ queries over Db. Five private properties each build a new composable query
 * that joins entities and projects them into DTOs or a proxy. The public methods run these
 * queries. ListaTabelasDTO loads the active tables, then fetches the variables, parameters and
 * deductions for those table ids with one query each, groups them in lookups and attaches them in
 * memory. ConsultaTabela does the same for a single table id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DataAccess.Entity;
using DataTransfer.DTO;
using DataTransfer.Proxy;
using Domain.entity;

namespace DataAccess.Reader
{
    public class TabelaDeClassificacaoDeGraosReader : BasicReader
    {
        /// <summary>
        /// The inner join on culture drops any table whose IdCultura has no matching culture row.
        /// Situacao is projected as a display string rather than the boolean flag.
        /// </summary>
        private IQueryable<TabelaDeClassificacaoDeGraosProxy> QueryTabelasProxy
        {
            get
            {
                var query =
                    from tabela in Db.GetTable<TabelaDeClassificacaoDeGraosEntity>()
                    join cultura in Db.GetTable<CulturaEntity>() on tabela.IdCultura equals cultura.Id
                    orderby tabela.Id
                    select new TabelaDeClassificacaoDeGraosProxy
                    {
                        IdTabela = tabela.Id,
                        Situacao = tabela.Ativa ? "Ativa" : "Inativa",
                        NomeDaCultura = cultura.Nome,
                        NomeDaTabela = tabela.Nome
                    };

                return query;
            }
        }

        /// <summary>
        /// Uses the same join as the proxy query, but unordered and keeping the raw Ativa flag and
        /// TimeStamp. Variaveis is not set here; the public methods fill it.
        /// </summary>
        private IQueryable<TabelaDeClassificacaoDeGraosDTO> QueryTabelas
        {
            get
            {
                var query = from tabela in Db.GetTable<TabelaDeClassificacaoDeGraosEntity>()
                    join cultura in Db.GetTable<CulturaEntity>() on tabela.IdCultura equals cultura.Id
                    select new TabelaDeClassificacaoDeGraosDTO
                    {
                        Ativa = tabela.Ativa,
                        Id = tabela.Id,
                        IdCultura = tabela.IdCultura,
                        Nome = tabela.Nome,
                        NomeDaCultura = cultura.Nome,
                        TimeStamp = tabela.TimeStamp
                    };

                return query;
            }
        }

        private IQueryable<TabelaDeClassificacaoDeGraosDTO.Variavel> QueryVariaveis
        {
            get
            {
                var query = from variavel in Db.GetTable<VariavelDeClassificacaoDeGraosEntity>()
                    select new TabelaDeClassificacaoDeGraosDTO.Variavel
                    {
                        DeduzirTolerancia = variavel.DeduzirTolerancia,
                        Id = variavel.Id,
                        IdTabela = variavel.IdTabela,
                        MetodoDeArredondamento = variavel.MetodoDeArredondamento,
                        Nome = variavel.Nome,
                        Sequencia = variavel.Sequencia,
                        Tolerancia = variavel.Tolerancia,
                        ToleranciaConjunta = variavel.ToleranciaConjunta
                    };

                return query;
            }
        }

        /// <summary>
        /// The join to variables exists only to expose IdTabela, so callers can filter parameters
        /// by table. Because ToLookup keeps source order within each group, the Tolerancia ordering
        /// carries into each variable's parameter list.
        /// </summary>
        private IQueryable<TabelaDeClassificacaoDeGraosDTO.Parametro> QueryParametros
        {
            get
            {
                var query = from parametro in Db.GetTable<ParametroDeClassificacaoDeGraos>()
                    join variavel in Db.GetTable<VariavelDeClassificacaoDeGraosEntity>() on parametro
                        .IdVariavel equals variavel.Id
                    orderby parametro.Tolerancia
                    select new TabelaDeClassificacaoDeGraosDTO.Parametro
                    {
                        Desconto = parametro.Desconto,
                        Id = parametro.Id,
                        IdVariavel = parametro.IdVariavel,
                        IdTabela = variavel.IdTabela,
                        Tolerancia = parametro.Tolerancia
                    };

                return query;
            }
        }

        /// <summary>
        /// Joins the variable table twice: once for the owning variable, giving IdTabela and
        /// NomeVariavel, and once for the deducted variable, giving NomeVariavelDeducao. A
        /// deduction with no variable row for either id is dropped by the inner joins.
        /// </summary>
        private IQueryable<TabelaDeClassificacaoDeGraosDTO.Deducao> QueryDeducoes
        {
            get
            {
                var query = from deducao in Db.GetTable<DeducaoDeBaseDeClassificaoDeGraosEntity>()
                    join variavel in Db.GetTable<VariavelDeClassificacaoDeGraosEntity>() on deducao.IdVariavel equals
                        variavel.Id
                    join variavelDeducao in Db.GetTable<VariavelDeClassificacaoDeGraosEntity>() on deducao
                        .IdVariavelDeducao equals variavelDeducao.Id
                    select new TabelaDeClassificacaoDeGraosDTO.Deducao
                    {
                        Id = deducao.Id,
                        IdVariavel = deducao.IdVariavel,
                        IdVariavelDeducao = deducao.IdVariavelDeducao,
                        IdTabela = variavel.IdTabela,
                        NomeVariavel = variavel.Nome,
                        NomeVariavelDeducao = variavelDeducao.Nome
                    };

                return query;
            }
        }
        
        /// <summary>
        /// Returns every table, active or not, ordered by Id.
        /// </summary>
        public List<TabelaDeClassificacaoDeGraosProxy> ListaTabelasProxy()
        {
            return QueryTabelasProxy.ToList();
        }

        public List<TabelaDeClassificacaoDeGraosDTO> ListaTabelasDTO()
        {
            // Only active tables are loaded. Returning the empty list early skips three further
            // queries that would filter on an empty id list.
            var tabelas = QueryTabelas.Where(t => t.Ativa).ToList();

            if (!tabelas.Any()) return tabelas;

            var idsTabela = tabelas.Select(t => t.Id).ToList();

            // The id list is applied inside the query, so variables for all loaded tables come
            // back in one round trip. The lookup then groups them by table.
            var variaveis = QueryVariaveis.Where(v => idsTabela.Contains(v.IdTabela)).ToLookup(v => v.IdTabela);

            // A table with no variables gets an empty list rather than null. Variables are sorted
            // by Sequencia, with Id breaking ties: sequences 2, 1, 1 with ids 7, 9, 4 become ids
            // 4, 9, 7.
            foreach (var tabela in tabelas)
                tabela.Variaveis = variaveis.Contains(tabela.Id)
                    ? variaveis[tabela.Id].OrderBy(v => v.Sequencia).ThenBy(v => v.Id).ToList()
                    : new List<TabelaDeClassificacaoDeGraosDTO.Variavel>();

            // Keyed by IdVariavel because the loop below matches on variable ids. This step must
            // run after Variaveis has been assigned above.
            var parametros = QueryParametros.Where(p => idsTabela.Contains(p.IdTabela)).ToLookup(p => p.IdVariavel);

            foreach (var tabela in tabelas)
            foreach (var variavel in tabela.Variaveis)
                variavel.Parametros = parametros.Contains(variavel.Id)
                    ? parametros[variavel.Id].ToList()
                    : new List<TabelaDeClassificacaoDeGraosDTO.Parametro>();

            // Grouped by the owning IdVariavel, not IdVariavelDeducao, so each variable receives
            // the deductions whose IdVariavel points to it.
            var deducoes = QueryDeducoes.Where(p => idsTabela.Contains(p.IdTabela)).ToLookup(p => p.IdVariavel);

            foreach (var tabela in tabelas)
            foreach (var variavel in tabela.Variaveis)
                variavel.Deducoes = deducoes.Contains(variavel.Id)
                    ? deducoes[variavel.Id].ToList()
                    : new List<TabelaDeClassificacaoDeGraosDTO.Deducao>();

            return tabelas;
        }

        /// <summary>
        /// Returns null when no table has the id. Unlike ListaTabelasDTO, there is no Ativa filter,
        /// so inactive tables are returned too.
        /// </summary>
        public TabelaDeClassificacaoDeGraosDTO ConsultaTabela(int idTabela)
        {
            var tabela = QueryTabelas.FirstOrDefault(t => t.Id == idTabela);

            if (tabela == null) return null;

            // Uses the same Sequencia-then-Id ordering as ListaTabelasDTO, applied in the query
            // here instead of on a lookup group.
            tabela.Variaveis = QueryVariaveis.Where(v => v.IdTabela == idTabela)
                .OrderBy(v => v.Sequencia).ThenBy(v => v.Id).ToList();


            // Parameters and deductions are filtered to this one table and grouped per variable.
            // Variables without any get empty lists rather than null.
            var parametros = QueryParametros.Where(p => p.IdTabela == tabela.Id).ToLookup(p => p.IdVariavel);

            foreach (var variavel in tabela.Variaveis)
                variavel.Parametros = parametros.Contains(variavel.Id)
                    ? parametros[variavel.Id].ToList()
                    : new List<TabelaDeClassificacaoDeGraosDTO.Parametro>();


            var deducoes = QueryDeducoes.Where(p => p.IdTabela == tabela.Id).ToLookup(p => p.IdVariavel);

            foreach (var variavel in tabela.Variaveis)
                variavel.Deducoes = deducoes.Contains(variavel.Id)
                    ? deducoes[variavel.Id].ToList()
                    : new List<TabelaDeClassificacaoDeGraosDTO.Deducao>();

            return tabela;
        }


    }
}
