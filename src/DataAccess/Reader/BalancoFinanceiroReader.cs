/*
 * Builds a financial balance report for a set of companies over a date period by running several
 * LINQ to SQL queries against the `Db` tables and filling one `BalancoFinanceiroDTO`.
 * `MontaBalanco` first creates the report skeleton with `inicializa`, and the later steps write
 * into that skeleton by list position. Current accounts get an opening balance from all movements
 * before the period, plus the period's inflows and outflows. Cash generation is summed per
 * accounting group and split into inflow and outflow groups. Receivables and payables get opening
 * balance, issued and settled totals, with payables split into short and long term by due date.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Linq.Expressions;
using DataAccess.DBView;
using DataAccess.Entity;
using DataAccess.Repository;

using System.Data.Linq;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public class BalancoFinanceiroReader : BasicReader
    {
        #region Privates

        /// <summary>
        /// Ids of the permitted current accounts whose `TipoDeConta` is not "PASSIVO". The list is
        /// fetched again from `ContaCorrenteReader` on every read, and the movement and cash
        /// generation queries use it to filter by account.
        /// </summary>
        private List<int> IdsDasContasCorrentesPermitidas
        {
            get
            {
                var contasPermitidas = new ContaCorrenteReader().ListaContasPermitidas();
                return contasPermitidas.Where(c => c.TipoDeConta != "PASSIVO").Select(c => c.Id).ToList();
            }
        }

        /// <summary>
        /// Parent group id of the account set up under "CONTA_CONTABIL_TRANSFERENCIAS". It is 0
        /// when no such account is found, and it costs a repository lookup on each read.
        /// </summary>
        private int IdGrupoTransitorio
        {
            get
            {
                var repository = new ContaContabilRepository();
                var contaParametrizada = repository.ConsultaContaParametrizada("CONTA_CONTABIL_TRANSFERENCIAS");
                return contaParametrizada?.IdContaMae ?? 0;
            }
        }

        #endregion
        
        #region Balanço

        /// <summary>
        /// The order matters: `inicializa` must run first because every later step indexes into the
        /// lists it creates, and `Calcula` runs last, after all sections are filled. Each opening
        /// balance uses the range from the earliest SQL Server datetime up to the day before
        /// `DataInicial`, so it covers every earlier record.
        /// </summary>
        public BalancoFinanceiroDTO MontaBalanco(FiltroDoBalancoFinanceiroDTO filtro)
        {
            var balanco = inicializa();

            // Sorting by name here sets the row order of the current account section. Accounts of
            // type "PASSIVO" are still in this list, but the queries below filter them out, so
            // they end up with no rows.
            var contasCorrentes = new ContaCorrenteReader().ListaContasPermitidas()
                .OrderBy(c => c.Nome).ToList();

            // This query and the next are only built here. They run when
            // `carregaBalancoPorContaCorrente` turns them into dictionaries.
            var queryMovimentosAnteriores = recuperaMovimentoPorContaCorrente(
                filtro.IdsEmpresas, SqlDateTime.MinValue.Value, filtro.Periodo.DataInicial.AddDays(-1));

            var queryMovimentosDoPeriodo = recuperaMovimentoPorContaCorrente(
                filtro.IdsEmpresas, filtro.Periodo.DataInicial, filtro.Periodo.DataFinal);
            
            carregaBalancoPorContaCorrente(
                balanco.ContasCorrentes, contasCorrentes,
                queryMovimentosAnteriores, queryMovimentosDoPeriodo);

            var queryItensDeGeracaoDeCaixa = 
                recuperaGeracaoDeCaixaPorContaContabil(
                    filtro.IdsEmpresas, filtro.Periodo.DataInicial, filtro.Periodo.DataFinal);

            carregaGeracaoDeCaixaPorContaContabil(
                balanco.GeracaoDeCaixaPorContaContabil, queryItensDeGeracaoDeCaixa);

            // Opening receivables balance is everything issued before the period minus everything
            // received before it. For example, 1000 issued and 700 received gives 300.
            balanco.ContasAReceber.Movimentos[0].SaldoInicial = 
                recuperaEntradasDeContasAReceber(filtro.IdsEmpresas, SqlDateTime.MinValue.Value, filtro.Periodo.DataInicial.AddDays(-1)) 
                - recuperaBaixasDeContasAReceber(filtro.IdsEmpresas, SqlDateTime.MinValue.Value, filtro.Periodo.DataInicial.AddDays(-1));

            balanco.ContasAReceber.Movimentos[0].Entradas =
                recuperaEntradasDeContasAReceber(filtro.IdsEmpresas, filtro.Periodo.DataInicial, filtro.Periodo.DataFinal);

            balanco.ContasAReceber.Movimentos[0].Saidas =
                recuperaBaixasDeContasAReceber(filtro.IdsEmpresas, filtro.Periodo.DataInicial, filtro.Periodo.DataFinal);

            // Index 0 is the short term payables row and index 1 the long term row, in the order
            // `inicializa` adds them. The last argument selects which due date class each query
            // counts.
            balanco.ContasAPagar.Movimentos[0].SaldoInicial =
                recuperaEntradasDeContasAPagar(filtro.IdsEmpresas, SqlDateTime.MinValue.Value, filtro.Periodo.DataInicial.AddDays(-1), false)
                - recuperaBaixasDeContasAPagar(filtro.IdsEmpresas, SqlDateTime.MinValue.Value, filtro.Periodo.DataInicial.AddDays(-1), false);

            balanco.ContasAPagar.Movimentos[0].Entradas =
                recuperaEntradasDeContasAPagar(filtro.IdsEmpresas, filtro.Periodo.DataInicial, filtro.Periodo.DataFinal, false);

            balanco.ContasAPagar.Movimentos[0].Saidas =
                recuperaBaixasDeContasAPagar(filtro.IdsEmpresas, filtro.Periodo.DataInicial, filtro.Periodo.DataFinal, false);

            balanco.ContasAPagar.Movimentos[1].SaldoInicial =
                recuperaEntradasDeContasAPagar(filtro.IdsEmpresas, 
                    SqlDateTime.MinValue.Value, filtro.Periodo.DataInicial.AddDays(-1), true)
                - recuperaBaixasDeContasAPagar(filtro.IdsEmpresas,
                    SqlDateTime.MinValue.Value, filtro.Periodo.DataInicial.AddDays(-1), true);

            balanco.ContasAPagar.Movimentos[1].Entradas =
                recuperaEntradasDeContasAPagar(filtro.IdsEmpresas, filtro.Periodo.DataInicial, filtro.Periodo.DataFinal,  true);

            balanco.ContasAPagar.Movimentos[1].Saidas =
                recuperaBaixasDeContasAPagar(filtro.IdsEmpresas, filtro.Periodo.DataInicial, filtro.Periodo.DataFinal,  true);

            balanco.Calcula();

            return balanco;
        }
        
        /// <summary>
        /// Creates empty sections with fixed labels. Receivables get one row and payables get two,
        /// and current accounts and payables get a "TOTAL" summary item. Later code relies on this
        /// order: `Grupos[0]` is inflows, `Grupos[1]` is outflows, and `ContasAPagar.Movimentos`
        /// holds short term and then long term.
        /// </summary>
        private BalancoFinanceiroDTO inicializa()
        {
            var balanco = new BalancoFinanceiroDTO();

            balanco.ContasCorrentes = new BalancoFinanceiroDTO.Balanco();
            balanco.ContasCorrentes.Movimentos = new List<BalancoFinanceiroDTO.ItemDeBalanco>();
            balanco.ContasCorrentes.Sumario = new BalancoFinanceiroDTO.ItemDeBalanco { Nome = "TOTAL" };

            balanco.GeracaoDeCaixaPorContaContabil = new BalancoFinanceiroDTO.GeracaoDeCaixa();
            balanco.GeracaoDeCaixaPorContaContabil.Grupos = new List<BalancoFinanceiroDTO.GrupoDeGeracaoDeCaixa>();
            balanco.GeracaoDeCaixaPorContaContabil.Grupos.Add(
                new BalancoFinanceiroDTO.GrupoDeGeracaoDeCaixa
                {
                    Nome = "ENTRADAS", Natureza = "ENTRADA",
                    Itens = new List<BalancoFinanceiroDTO.ItemDeGeracaoDeCaixa>()
                });
            balanco.GeracaoDeCaixaPorContaContabil.Grupos.Add(
                new BalancoFinanceiroDTO.GrupoDeGeracaoDeCaixa
                {
                    Nome = "SAÍDAS", Natureza = "SAIDA",
                    Itens = new List<BalancoFinanceiroDTO.ItemDeGeracaoDeCaixa>()
                });
            balanco.GeracaoDeCaixaPorContaContabil.Resultado = 
                new BalancoFinanceiroDTO.ItemDeGeracaoDeCaixa { Nome = "GERAÇÃO DE CAIXA" };

            balanco.ContasAReceber = new BalancoFinanceiroDTO.Balanco();
            balanco.ContasAReceber.Movimentos = new List<BalancoFinanceiroDTO.ItemDeBalanco>();
            balanco.ContasAReceber.Movimentos.Add(new BalancoFinanceiroDTO.ItemDeBalanco {Nome = "CONTAS A RECEBER"});

            balanco.ContasAPagar = new BalancoFinanceiroDTO.Balanco();
            balanco.ContasAPagar.Movimentos = new List<BalancoFinanceiroDTO.ItemDeBalanco>();
            balanco.ContasAPagar.Movimentos.Add(new BalancoFinanceiroDTO.ItemDeBalanco { Nome = "CONTAS A PAGAR CURTO PRAZO" });
            balanco.ContasAPagar.Movimentos.Add(new BalancoFinanceiroDTO.ItemDeBalanco { Nome = "CONTAS A PAGAR LONGO PRAZO"});
            balanco.ContasAPagar.Sumario = new BalancoFinanceiroDTO.ItemDeBalanco { Nome = "TOTAL" };

            return balanco;
        }

        /// <summary>
        /// Merges the two grouped query results into one row per account, in the order of
        /// `contasCorrentes`. For example, earlier movements of 500 in and 200 out with no
        /// movements in the period give a row with opening balance 300 and 0 in and 0 out.
        /// </summary>
        private void carregaBalancoPorContaCorrente(
            BalancoFinanceiroDTO.Balanco balancoPorContaCorrente,
            IEnumerable<ContaCorrenteDTO> contasCorrentes,
            IQueryable<BalancoFinanceiroDTO.ItemDeBalanco> queryMovimentosAnteriores,
            IQueryable<BalancoFinanceiroDTO.ItemDeBalanco> queryMovimentosDoPeriodo)
        {
            // `ToDictionary` runs the queries here. It would throw on a repeated Id, but the
            // grouping key starts with the account id, which yields one row per account.
            var dictionaryMovimentosAnteriores = queryMovimentosAnteriores.ToDictionary(m => m.Id);
            var dictionaryMovimentosDoPeriodo = queryMovimentosDoPeriodo.ToDictionary(m => m.Id);

            foreach (var contaCorrente in contasCorrentes)
            {
                var movimentoAnterior = dictionaryMovimentosAnteriores.ContainsKey(contaCorrente.Id) ? dictionaryMovimentosAnteriores[contaCorrente.Id] : null;
                var movimentoDoPeriodo = dictionaryMovimentosDoPeriodo.ContainsKey(contaCorrente.Id) ? dictionaryMovimentosDoPeriodo[contaCorrente.Id] : null;

                // Accounts with no movement at any time up to `DataFinal` get no row.
                if (movimentoAnterior == null && movimentoDoPeriodo == null) continue;

                var movimentoPorContaCorrente = new BalancoFinanceiroDTO.ItemDeBalanco();
                movimentoPorContaCorrente.Id = contaCorrente.Id;
                movimentoPorContaCorrente.Nome = contaCorrente.Nome;
                movimentoPorContaCorrente.SaldoInicial = movimentoAnterior == null ? 0 : (movimentoAnterior.Entradas - movimentoAnterior.Saidas);
                movimentoPorContaCorrente.Entradas = movimentoDoPeriodo == null ? 0 : movimentoDoPeriodo.Entradas;
                movimentoPorContaCorrente.Saidas = movimentoDoPeriodo == null ? 0 : movimentoDoPeriodo.Saidas;

                // Accounts whose movements net to zero before the period and that have nothing in
                // the period are also left out. For example, 100 in and 100 out earlier with no
                // period movement gives no row.
                if (movimentoPorContaCorrente.SaldoInicial == 0 && movimentoPorContaCorrente.Entradas == 0 &&
                    movimentoPorContaCorrente.Saidas == 0) continue;

                balancoPorContaCorrente.Movimentos.Add(movimentoPorContaCorrente);
            }
        }

        /// <summary>
        /// Runs the query and sends each item to a group by its nature. Any nature other than
        /// "ENTRADA" goes to the second group, labelled "SAÍDAS" by `inicializa`.
        /// </summary>
        private void carregaGeracaoDeCaixaPorContaContabil(
            BalancoFinanceiroDTO.GeracaoDeCaixa geracaoDeCaixa,
            IQueryable<BalancoFinanceiroDTO.ItemDeGeracaoDeCaixa> queryItensDeGeracaoDeCaixa)
        {
            var listaItensDeGeracaoDeCaixa = queryItensDeGeracaoDeCaixa.ToList();
            
            foreach (var m in listaItensDeGeracaoDeCaixa)
            {
                var grupo = m.Natureza == "ENTRADA" ? geracaoDeCaixa.Grupos[0] : geracaoDeCaixa.Grupos[1];
                grupo.Itens.Add(m);
            }
        }

        /// <summary>
        /// Returns a deferred query: current account movements joined to their account, limited to
        /// the given companies, the permitted non-liability accounts and the inclusive date range.
        /// They are grouped per account, with values summed separately for nature "ENTRADA" and
        /// nature "SAIDA". Rows of any other nature add to neither sum.
        /// </summary>
        private IQueryable<BalancoFinanceiroDTO.ItemDeBalanco> recuperaMovimentoPorContaCorrente(
            List<int> idsEmpresas, DateTime dataInicial, DateTime dataFinal)
        {
            var movimentos = Db.GetTable<MovimentacaoFinanceiraEntity>();
            var contasCorrentes = Db.GetTable<ContaCorrenteEntity>();

            var queryMovimentoPorContaCorrente =
                movimentos.Join(contasCorrentes,
                    movimento => movimento.IdContaCorrente,
                    contaCorrente => contaCorrente.Id,
                    (movimento, contaCorrente) => new {movimento, contaCorrente})
                    .Where(_ => 
                        idsEmpresas.Contains(_.contaCorrente.IdEmpresa)
                        && IdsDasContasCorrentesPermitidas.Contains(_.movimento.IdContaCorrente)
                        && _.movimento.Data >= dataInicial && _.movimento.Data <= dataFinal)
                    .GroupBy(
                        _ => new {_.movimento.IdContaCorrente, _.contaCorrente.Nome},
                        _ => _.movimento)
                    .Select(grupo => new BalancoFinanceiroDTO.ItemDeBalanco
                    {
                        Id = grupo.Key.IdContaCorrente,
                        Nome = grupo.Key.Nome,
                        Entradas = grupo.Sum(m => m.Natureza == "ENTRADA" ? m.Valor : 0),
                        Saidas = grupo.Sum(m => m.Natureza == "SAIDA" ? m.Valor : 0)
                    });

            return queryMovimentoPorContaCorrente;
        }

        /// <summary>
        /// Returns a deferred query over the cash generation view, filtered like the account
        /// movements and grouped by nature and accounting group, with `Valor` summed per group.
        /// </summary>
        private IQueryable<BalancoFinanceiroDTO.ItemDeGeracaoDeCaixa> recuperaGeracaoDeCaixaPorContaContabil(
            List<int> idsEmpresas, DateTime dataInicial, DateTime dataFinal)
        {
            // The transfer group id is read once into a local, so the repository lookup is not
            // repeated and the value goes into the query as a constant.
            var idTransitoria = IdGrupoTransitorio;
            var geracoesDeCaixa = Db.GetTable<GeracaoDeCaixaDBView>();

            // The grouping key also holds the group name, so the same group id under two names
            // would give two items.
            var queryItensDeGeracaoDeCaixa =
                 geracoesDeCaixa.Where(geracaoDeCaixa => idsEmpresas.Contains(geracaoDeCaixa.IdEmpresa) 
                        && IdsDasContasCorrentesPermitidas.Contains(geracaoDeCaixa.IdContaCorrente) 
                        && geracaoDeCaixa.Data >= dataInicial && geracaoDeCaixa.Data <= dataFinal)
                    .GroupBy(
                        geracaoDeCaixa => new {geracaoDeCaixa.Natureza, geracaoDeCaixa.IdGrupoContabil, geracaoDeCaixa.NomeDoGrupoContabil})
                    .Select(grupo => new BalancoFinanceiroDTO.ItemDeGeracaoDeCaixa
                        {
                            Natureza = grupo.Key.Natureza,
                            IdGrupo = grupo.Key.IdGrupoContabil,
                            Nome = grupo.Key.IdGrupoContabil == idTransitoria ? "TRANSFERÊNCIAS" : grupo.Key.NomeDoGrupoContabil,
                            Valor = grupo.Sum(g => g.Valor)
                        });

            return queryItensDeGeracaoDeCaixa;
        }

        /// <summary>
        /// Sums the principal of receivables of type "Titulo" whose issue date falls in the
        /// inclusive range and whose company is in the list.
        /// </summary>
        private decimal recuperaEntradasDeContasAReceber(
            List<int> idsEmpresas, DateTime dataInicial, DateTime dataFinal)
        {
            var queryContasAReceber =
                Db.GetTable<ContaAReceber>()
                    .Where(contaAReceber => 
                        idsEmpresas.Contains(contaAReceber.IdEmpresa)
                        && contaAReceber.DataEmissao >= dataInicial && contaAReceber.DataEmissao <= dataFinal
                        && contaAReceber.Tipo == "Titulo")
                    .Select(contaAReceber => contaAReceber.ValorPrincipal);

            // With LINQ to SQL, SQL SUM over no rows returns NULL, and `Sum` into a non-nullable
            // decimal then throws `InvalidOperationException`. The catch turns that into 0, so an
            // empty range adds nothing to the balance.
            try
            {
                return queryContasAReceber.Sum();
            }
            catch (InvalidOperationException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Sums the principal of receipts dated within the range, joined to their receivable only
        /// to filter by the receivable's company.
        /// </summary>
        private decimal recuperaBaixasDeContasAReceber(
            List<int> idsEmpresas, DateTime dataInicial, DateTime dataFinal)
        {
            var recebimentos = Db.GetTable<RecebimentoDeTitulo>();
            var contasAReceber = Db.GetTable<ContaAReceber>();

            var queryBaixaDeContasAReceber =
                recebimentos.Join(contasAReceber,
                    recebimento => recebimento.IdContaAReceber,
                    contaAReceber => contaAReceber.Id,
                    (recebimento, contaAReceber) => new {recebimento, contaAReceber})
                .Where(_ =>
                    idsEmpresas.Contains(_.contaAReceber.IdEmpresa)
                    && _.recebimento.DataRecebimento >= dataInicial
                    && _.recebimento.DataRecebimento <= dataFinal)
                .Select(_ => _.recebimento.ValorPrincipal);

            try
            {
                return queryBaixaDeContasAReceber.Sum();
            }
            catch (InvalidOperationException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Sums the principal of payables of type "Titulo" issued in the range and split by due
        /// date. The cutoff is 365 days after `dataFinal`: long term means a due date after the
        /// cutoff, short term means on or before it. For example, a title due 400 days after
        /// `dataFinal` counts as long term and one due 365 days after counts as short term. For
        /// opening balances, `dataFinal` is the day before the period, so the cutoff moves with it.
        /// </summary>
        private decimal recuperaEntradasDeContasAPagar(
            List<int> idsEmpresas, DateTime dataInicial, DateTime dataFinal, bool isLongoPrazo)
        {
            var dataVencimento = dataFinal.AddDays(365);
            var contasAPagar = Db.GetTable<ContaAPagar>();

            var queryContasAPagar =
                contasAPagar
                    .Where(contaAPagar => 
                        idsEmpresas.Contains(contaAPagar.IdEmpresa)
                        && contaAPagar.DataEmissao >= dataInicial && contaAPagar.DataEmissao <= dataFinal
                        && contaAPagar.Tipo == "Titulo" &&
                        (isLongoPrazo 
                         ? contaAPagar.DataVencimento > dataVencimento 
                         : contaAPagar.DataVencimento <= dataVencimento))
                    .Select(contaAPagar => contaAPagar.ValorPrincipal);
            // An empty result gives 0, as in `recuperaEntradasDeContasAReceber`.
            try
            {
                return queryContasAPagar.Sum();
            }
            catch (InvalidOperationException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Sums the principal of payments made within the range. Each payment is classed short or
        /// long term by its payable's due date against the same 365-day cutoff as
        /// `recuperaEntradasDeContasAPagar`. This keeps settlements in the same row as the issues
        /// they reduce.
        /// </summary>
        private decimal recuperaBaixasDeContasAPagar(
            List<int> idsEmpresas, DateTime dataInicial, DateTime dataFinal, bool isLongoPrazo)
        {
            var dataVencimento = dataFinal.AddDays(365);
            var pagamentos = Db.GetTable<PagamentoDeTitulo>();
            var contasAPagar = Db.GetTable<ContaAPagar>();

            var queryBaixasDeContasAPagar =
                pagamentos.Join(contasAPagar,
                        pagamento => pagamento.IdContaAPagar,
                        contaAPagar => contaAPagar.Id,
                        (pagamento, contaAPagar) => new {pagamento, contaAPagar})
                    .Where(_ =>
                        idsEmpresas.Contains(_.contaAPagar.IdEmpresa)
                        && _.pagamento.DataPagamento >= dataInicial
                        && _.pagamento.DataPagamento <= dataFinal
                        && (isLongoPrazo
                            ? _.contaAPagar.DataVencimento > dataVencimento
                            : _.contaAPagar.DataVencimento <= dataVencimento))
                    .Select(_ => _.pagamento.ValorPrincipal);

            // An empty result gives 0, as in the other totals.
            try
            {
                return queryBaixasDeContasAPagar.Sum();
            }
            catch (InvalidOperationException)
            {
                return 0;
            }
        }

        #endregion
    }
}
