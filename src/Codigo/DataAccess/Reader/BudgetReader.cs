/*
 * Reads budget data through LINQ queries over the tables that Db exposes, building each query
 * lazily and running it only when ToList or FirstOrDefault is called. ListaBudgets returns a flat
 * list. ConsultaBudget assembles one full budget by passing a private Builder, in a fixed order,
 * the budget row, its agricultural-year columns, related companies and business units, the account
 * hierarchy and the stored amounts, and then runs the budget's own calculation. A separate method
 * totals cash entries per account and month for chosen companies and cost centers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using DataTransfer.Proxy;
using Infra;

namespace DataAccess.Reader
{
    public class BudgetReader : BasicReader
    {
        /// <summary>
        /// Sorted by Numero, then Versao. Because of the inner join, a budget whose IdAnoAgricola
        /// has no matching year row is left out.
        /// </summary>
        public List<BudgetProxy> ListaBudgets()
        {
            return QueryBudgetsProxy.ToList();
        }

        public BudgetDTO ConsultaBudget(int idBudget)
        {
            // The Builder keeps the first matching row, or null when no row matches.
            var builder = new Builder(QueryBudgetsDTO.Where(o => o.Id == idBudget));
            // Returns null when the id is unknown, or when the budget's year row is missing and
            // the inner join drops it. Every later Builder call needs a non-null Budget.
            if (builder.Budget == null) return null;
            builder.CriaColunas(new AnoAgricolaReader().ConsultaAno(builder.Budget.IdAnoAgricola));
            builder.CarregaEmpresas(QueryEmpresas.Where(e => e.IdBudget == idBudget));
            builder.CarregaUnidades(QueryUnidades.Where(e => e.IdBudget == idBudget));
            builder.CarregaContas(new ContaDoBudgetReader().ConsultaHierarquia());
            // CarregaVerbas copies amounts only into entries already in Budget.VerbasAnaliticas,
            // so it runs after the accounts are loaded. CalculaBudget runs last, after every load
            // step.
            builder.CarregaVerbas(QueryVerbas.Where(v => v.IdBudget == idBudget));
            builder.CalculaBudget();
            return builder.Budget;
        }

        public List<MovimentoContabilPorContaEMesDTO> ListaMovimentoDeCaixaPorContaMesECentroDeCusto(IEnumerable<int> idsEmpresas, IEnumerable<int> idsCentrosDeCustos, DateTime dataInicial, DateTime dataFinal)
        {
            // Only entries with a cost center are kept. Company, cost center and both date bounds
            // are matched inclusively.
            var queryLancamentos = from lancamento
                    in Db.GetTable<LancamentoCaixaDBView>()
                join conta
                    in Db.GetTable<ContaContabilEntity>() on lancamento.IdContaContabil equals conta.Id
                where lancamento.IdCentroDeCusto != null
                   && idsEmpresas.Contains(lancamento.IdEmpresa)
                   && idsCentrosDeCustos.Contains(lancamento.IdCentroDeCusto.Value)
                   && lancamento.DataReferencia >= dataInicial
                   && lancamento.DataReferencia <= dataFinal
                group lancamento by new
                {
                    // The key holds the month number only, with no year. In a range spanning two
                    // years, March of each year falls into the same group with Mes 3. Natureza is
                    // part of the key but is not projected.
                    lancamento.IdContaContabil,
                    Month = lancamento.DataReferencia.Month,
                    conta.Natureza
                }
                into grupo
                select new MovimentoContabilPorContaEMesDTO
                {
                    // Each entry adds ValorEntrada when present and otherwise ValorSaida, as
                    // stored. For example, an entry in of 100 and an entry out of 40 for the same
                    // account and month give Valor 140.
                    IdConta = grupo.Key.IdContaContabil,
                    Mes = grupo.Key.Month,
                    Valor = grupo.Sum(l => l.ValorEntrada != null ? l.ValorEntrada.Value : l.ValorSaida.Value)
                };
            return queryLancamentos.ToList();
        }

        /// <summary>
        /// Each access builds a new deferred query over all budgets, joined with the year to get
        /// AnoFormatado.
        /// </summary>
        private IQueryable<BudgetProxy> QueryBudgetsProxy
        {
            get
            {
                var queryBudgets = from budget
                        in Db.GetTable<BudgetEntity>()
                    join anoAgricola
                        in Db.GetTable<AnoAgricolaEntity>() on budget.IdAnoAgricola equals anoAgricola.Id
                    orderby budget.Numero, budget.Versao
                    select new
                    BudgetProxy
                    {
                        AnoFormatado = anoAgricola.AnoFormatado,
                        Id = budget.Id,
                        Numero = budget.Numero,
                        Titulo = budget.Titulo,
                        Versao = budget.Versao
                    };
                return queryBudgets;
            }
        }

        /// <summary>
        /// Same join and order as QueryBudgetsProxy, but it also carries IdAnoAgricola, which
        /// ConsultaBudget needs to look up the year columns.
        /// </summary>
        private IQueryable<BudgetDTO> QueryBudgetsDTO
        {
            get
            {
                var queryBudgets = from budget
                        in Db.GetTable<BudgetEntity>()
                    join anoAgricola
                        in Db.GetTable<AnoAgricolaEntity>() on budget.IdAnoAgricola equals anoAgricola.Id
                    orderby budget.Numero, budget.Versao
                    select new
                    BudgetDTO
                    {
                        AnoFormatado = anoAgricola.AnoFormatado,
                        Id = budget.Id,
                        IdAnoAgricola = budget.IdAnoAgricola,
                        Numero = budget.Numero,
                        Titulo = budget.Titulo,
                        Versao = budget.Versao
                    };
                return queryBudgets;
            }
        }

        /// <summary>
        /// Covers every budget; callers narrow it with a Where on IdBudget before it runs. It has
        /// no ordering, so the database decides which company comes first.
        /// </summary>
        private IQueryable<EmpresaRelacionada> QueryEmpresas
        {
            get
            {
                var queryEmpresas = from empresaRelacionada
                        in Db.GetTable<RelacaoBudgetEmpresaEntity>()
                    join empresa
                        in Db.GetTable<EmpresaEntity>() on empresaRelacionada.IdEmpresa equals empresa.Id
                    select new
                    EmpresaRelacionada
                    {
                        IdEmpresa = empresaRelacionada.IdEmpresa,
                        IdBudget = empresaRelacionada.IdBudget,
                        RazaoSocial = empresa.RazaoSocial
                    };
                return queryEmpresas;
            }
        }

        /// <summary>
        /// Like QueryEmpresas, but for business units. It is unfiltered and unordered until the
        /// caller adds a Where on IdBudget.
        /// </summary>
        private IQueryable<UnidadeRelacionada> QueryUnidades
        {
            get
            {
                var queryUnidadesRelacionadas = from unidadeRelacionada
                        in Db.GetTable<RelacaoBudgetUnidadeDeNegocioEntity>()
                    join unidade
                        in Db.GetTable<UnidadeDeNegocioEntity>() on unidadeRelacionada.IdUnidade equals unidade.Id
                    select new
                    UnidadeRelacionada
                    {
                        IdUnidade = unidadeRelacionada.IdUnidade,
                        IdBudget = unidadeRelacionada.IdBudget,
                        Nome = unidade.Nome
                    };
                return queryUnidadesRelacionadas;
            }
        }

        /// <summary>
        /// Projects stored amount rows into the private Verba shape. The caller filters it by
        /// IdBudget.
        /// </summary>
        private IQueryable<Verba> QueryVerbas
        {
            get
            {
                var queryVerbas = from verba
                        in Db.GetTable<VerbaDeBudgetEntity>()
                    select new
                    Verba
                    {
                        Id = verba.Id,
                        TimeStamp = verba.TimeStamp,
                        IdBudget = verba.IdBudget,
                        IdConta = verba.IdConta,
                        ValorInicial = verba.ValorInicial,
                        Valor01 = verba.Valor01,
                        Valor02 = verba.Valor02,
                        Valor03 = verba.Valor03,
                        Valor04 = verba.Valor04,
                        Valor05 = verba.Valor05,
                        Valor06 = verba.Valor06,
                        Valor07 = verba.Valor07,
                        Valor08 = verba.Valor08,
                        Valor09 = verba.Valor09,
                        Valor10 = verba.Valor10,
                        Valor11 = verba.Valor11,
                        Valor12 = verba.Valor12
                    };
                return queryVerbas;
            }
        }
        private class EmpresaRelacionada
        {
            public int IdEmpresa { get; set; }
            public int IdBudget { get; set; }
            public string RazaoSocial { get; set; }
        }

        private class UnidadeRelacionada
        {
            public int IdUnidade { get; set; }
            public int IdBudget { get; set; }
            public string Nome { get; set; }
        }

        /// <summary>
        /// One stored amount row for an account: an initial value plus twelve values, Valor01 to
        /// Valor12, copied one for one onto the DTO's entries.
        /// </summary>
        private class Verba
        {
            public int Id { get; set; }

            public byte[] TimeStamp { get; set; }
            
            public int IdBudget { get; set; }
            
            public int IdConta { get; set; }
            
            public decimal ValorInicial { get; set; }
            
            public decimal Valor01 { get; set; }
            public decimal Valor02 { get; set; }
            public decimal Valor03 { get; set; }
            public decimal Valor04 { get; set; }
            public decimal Valor05 { get; set; }
            public decimal Valor06 { get; set; }
            public decimal Valor07 { get; set; }
            public decimal Valor08 { get; set; }
            public decimal Valor09 { get; set; }
            public decimal Valor10 { get; set; }
            public decimal Valor11 { get; set; }
            public decimal Valor12 { get; set; }
        }

        /// <summary>
        /// Holds the BudgetDTO being built. All its methods other than the constructor dereference
        /// Budget, so they depend on the null check in ConsultaBudget.
        /// </summary>
        private class Builder
        {
            public Builder(IQueryable<BudgetDTO> queryBudget)
            {
                // Runs the query here. The result stays fixed for the Builder's life, since the
                // property has no setter.
                Budget = queryBudget.FirstOrDefault();
            }

            public BudgetDTO Budget { get; }

            public void CriaColunas(AnoAgricolaDTO anoAgricola) => Budget.CriaColunas(anoAgricola);

            public void CarregaEmpresas(IQueryable<EmpresaRelacionada> queryEmpresas)
            {
                var empresas = queryEmpresas.ToList();
                // Builds a short label. No companies give an empty string, one gives its name, and
                // more give the first name plus a count of the others. For example, three
                // companies give "First + 2".
                switch (empresas.Count)
                {
                    case 0: Budget.NomesDasEmpresas = string.Empty;
                        break;
                    case 1: Budget.NomesDasEmpresas = empresas.First().RazaoSocial;
                        break;
                    default:
                    {
                        Budget.NomesDasEmpresas = $"{empresas.First().RazaoSocial} + {empresas.Count - 1}";
                        break;
                    }
                }
                // Set in all cases; it is an empty list when no company is linked.
                Budget.IdsEmpresas = empresas.Select(e => e.IdEmpresa).ToList();
            }

            public void CarregaUnidades(IQueryable<UnidadeRelacionada> queryUnidades)
            {
                var unidades = queryUnidades.ToList();
                // Uses the same label rule as the companies. For example, four units give
                // "FirstName + 3".
                switch (unidades.Count)
                {
                    case 0: Budget.NomesDasUnidadesDeNegocio = string.Empty;
                        break;
                    case 1: Budget.NomesDasUnidadesDeNegocio = unidades.First().Nome;
                        break;
                    default:
                    {
                        Budget.NomesDasUnidadesDeNegocio = $"{unidades.First().Nome} + {unidades.Count - 1}";
                        break;
                    }
                }
                // Set in all cases; it is an empty list when no unit is linked.
                Budget.IdsUnidadesDeNegocio = unidades.Select(u => u.IdUnidade).ToList();
            }

            public void CarregaContas(HierarquiaDeContasDoBudgetDTO contas) => Budget.CarregaContas(contas);

            public void CarregaVerbas(IEnumerable<Verba> entities)
            {
                // Indexes the stored rows by account. ToDictionary throws ArgumentException if two
                // rows for this budget share an IdConta.
                var verbasPorContaAnalitica = entities.ToDictionary(v => v.IdConta);
                foreach (var verba in Budget.VerbasAnaliticas)
                {
                    // Entries with no stored row keep their current values. Stored rows whose
                    // account isn't among VerbasAnaliticas are ignored.
                    if (!verbasPorContaAnalitica.ContainsKey(verba.IdConta)) continue;
                    var entity = verbasPorContaAnalitica[verba.IdConta];
                    // IdConta isn't copied because the dictionary key already equals the entry's
                    // account. Id and TimeStamp come from the stored row along with the values.
                    verba.Id = entity.Id;
                    verba.TimeStamp = entity.TimeStamp;
                    verba.IdBudget = entity.IdBudget;
                    verba.ValorInicial = entity.ValorInicial;
                    verba.Valor01 = entity.Valor01;
                    verba.Valor02 = entity.Valor02;
                    verba.Valor03 = entity.Valor03;
                    verba.Valor04 = entity.Valor04;
                    verba.Valor05 = entity.Valor05;
                    verba.Valor06 = entity.Valor06;
                    verba.Valor07 = entity.Valor07;
                    verba.Valor08 = entity.Valor08;
                    verba.Valor09 = entity.Valor09;
                    verba.Valor10 = entity.Valor10;
                    verba.Valor11 = entity.Valor11;
                    verba.Valor12 = entity.Valor12;
                }
            }

            public void CalculaBudget() => Budget.CalculaBudget();
        }
    }
}
