/*
 * Builds a cash-flow projection table. Its columns are consecutive periods (daily, weekly,
 * fortnightly or monthly) starting today. Its rows form a three-level tree: the INGRESSOS and
 * DESEMBOLSOS totals, parent ledger accounts under them, and ledger accounts as leaves, followed
 * by a running SALDO row. MontaFiltroDefault produces an initial filter, and MontaFluxo takes a
 * filter and runs its steps in a fixed order. Every amount enters through adicionaValor, which
 * maps a date to a column, and every row comes from recuperaItem, which creates it on first use
 * keyed by ledger account id. The advance lookups and the flag that enables them are instance
 * state, set at the start of MontaFluxo and consumed, with balances decremented, while payables
 * and receivables load.
 */
using DataAccess.Context;
using DataAccess.DBView;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.dto;
using Infra.TypeExtension;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class FluxoDeCaixaLayout2Reader : BasicReader
    {
        /// <summary>
        /// Repository used only by MontaFiltroDefault to list permitted companies and their current
        /// accounts; the other steps create their own repository and reader instances on each call.
        /// </summary>
        private readonly Domain.interfaces.IRepositorio repositorio = new Repositorio();
        /// <summary>
        /// Net balance of one current account, keyed by its ledger account so that positive values
        /// can be placed under INGRESSOS and negative ones under DESEMBOLSOS.
        /// </summary>
        private class SaldoEmContaCorrente
        {
            public int IdContaContabil { get; set; }

            public decimal Valor { get; set; }
        }

        /// <summary>
        /// Read from the system parameter by both recuperaAdiantamento methods. When it is false
        /// the advance lookups stay unassigned, so every use of either lookup is guarded by this
        /// flag first.
        /// </summary>
        private bool considerarAdiantamentosAFornecedores;
        /// <summary>
        /// Supplier advances by supplier id; SaldoFluxoDeCaixa on each entry is the amount not yet
        /// allocated and is reduced as payables consume it in carregaContasAPagar.
        /// </summary>
        private ILookup<int, SaldoDeAdiantamentoDTO> adiantamentosAFornecedores;
        /// <summary>
        /// Client advances by client id; SaldoFluxoDeCaixa is reduced as receivables consume it in
        /// carregaContasAReceber.
        /// </summary>
        private ILookup<int, AdiantamentosDeClientesDTO.Item> adiantamentosDeClientes;

        /// <summary>
        /// Default filter: daily interval, permitted companies sorted by name, the top-level
        /// business units with QualquerUnidadeDeNegocio set so no unit restriction applies, and
        /// every active current account of the permitted companies.
        /// </summary>
        public FiltroFluxoDeCaixaDTO MontaFiltroDefault()
        {
            var empresasPermitidas = repositorio.Empresas.ListaEmpresasPermitidas().OrderBy(e => e.Nome);
            repositorio.Associa(empresasPermitidas);
            var listaEmpresas = empresasPermitidas.Select(e => e.AsEmpresaDTO);

            var filtro = new FiltroFluxoDeCaixaDTO
            {
                Intervalo = "DIARIO",
                Empresas = new Domain.selectable.SelectableListFactory().Cria(listaEmpresas),
                UnidadesDeNegocio = new Domain.selectable.SelectableListFactory().Cria(new UnidadeDeNegocioReader().ListaUnidadesMae()),
                QualquerUnidadeDeNegocio = true,
                Contas = new Domain.selectable.SelectableList(),
            };

            // With QualquerUnidadeDeNegocio true, the unit selection set here does not restrict
            // any of the projection queries.
            filtro.UnidadesDeNegocio.SelectUnselectAll();

            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            var contasCorrentes = repositorio.ContasCorrentes.ListaContasDasEmpresas(idsEmpresas).Where(c => c.Situacao == "ATIVA");
            repositorio.Associa(contasCorrentes);
            foreach (var contaCorrente in contasCorrentes)
            {
                // Each account is added already selected (first argument true), with its company
                // id passed as a string.
                filtro.Contas.Add(new Domain.selectable.SelectableItem(true, contaCorrente.Id, contaCorrente.Nome,
                    contaCorrente.IdEmpresa.ToString()));
            }

            return filtro;
        }

        /// <summary>
        /// The order matters. Advances must be loaded before payables and receivables consume them,
        /// and the column count must exist before columns are built. DataFinal comes from the last
        /// column and bounds every query. calcula runs only after all leaf rows are filled, because
        /// it sums children into parents once.
        /// </summary>
        public FluxoDeCaixaLayout2DTO MontaFluxo(FiltroFluxoDeCaixaDTO filtro)
        {
            var fluxo = new FluxoDeCaixaLayout2DTO
            {
                Itens = new System.ComponentModel.BindingList<FluxoDeCaixaLayout2DTO.Item>(),
                Colunas = new List<FluxoDeCaixaLayout2DTO.Coluna>(),
            };

            recuperaAdiantamentosAFornecedores();
            recuperaAdiantamentosDeClientes();

            calculaNumeroDeColunas(fluxo, filtro);
            inicializaColunas(fluxo, filtro);
            calculaDataFinal(fluxo);

            // Balances are computed before either side is loaded because positive ones feed
            // INGRESSOS and negative ones DESEMBOLSOS.
            var saldosEmContaCorrente = carregaSaldosEmContaCorrente(filtro);

            carregaIngressos(fluxo, filtro, saldosEmContaCorrente);
            carregaDesembolsos(fluxo, filtro, saldosEmContaCorrente);
            calcula(fluxo);

            return fluxo;
        }

        /// <summary>
        /// Keeps only entries with a supplier id above zero and a negative Saldo, and sets their
        /// cash-flow balance to the sign-flipped Saldo, so a Saldo of -500 gives 500 available to
        /// offset payables.
        /// </summary>
        private void recuperaAdiantamentosAFornecedores()
        {
            considerarAdiantamentosAFornecedores =
                new ParametroDeSistemaRepository()
                    .ValorDeParametroAsBool("CONSIDERAR_ADIANTAMENTOS_A_FORNECEDORES_NO_FLUXO");

            if (!considerarAdiantamentosAFornecedores) return;

            var adiantamentosAFornecedores =
                new AdiantamentosAFornecedoresReader()
                    .ListaSaldos()
                    .Where(s => s.IdClienteFornecedor > 0 && s.Saldo < 0);

            foreach (var adiantamento in adiantamentosAFornecedores)
            {
                adiantamento.SaldoFluxoDeCaixa = -adiantamento.Saldo;
            }

            // A supplier can have several entries; carregaContasAPagar takes the first whose
            // IdEmpresa matches the payable.
            this.adiantamentosAFornecedores = adiantamentosAFornecedores.ToLookup(s => s.IdClienteFornecedor);
        }

        /// <summary>
        /// Loads client advances as of today, gated by the same system parameter as supplier
        /// advances, so both are on or off together. Here Saldo is copied unchanged into
        /// SaldoFluxoDeCaixa, with no sign change and no filtering.
        /// </summary>
        private void recuperaAdiantamentosDeClientes()
        {
            considerarAdiantamentosAFornecedores =
                new ParametroDeSistemaRepository()
                    .ValorDeParametroAsBool("CONSIDERAR_ADIANTAMENTOS_A_FORNECEDORES_NO_FLUXO");

            if (!considerarAdiantamentosAFornecedores) return;

            var filtro = new FiltroDeAdiantamentosDeClientesDTO { DataDeReferencia = DateTime.Today };

            var adiantamentosDeClientes =
                new AdiantamentosDeClientesReader().ListaAdiantamentos(filtro);

            foreach (var adiantamento in adiantamentosDeClientes.Itens)
            {
                adiantamento.SaldoFluxoDeCaixa = adiantamento.Saldo;
            }

            this.adiantamentosDeClientes = adiantamentosDeClientes.Itens.ToLookup(s => s.IdCliente);
        }

        /// <summary>
        /// Reads the column count for the chosen interval from a system parameter; an Intervalo
        /// other than the four handled leaves NumeroDeColunas as it was.
        /// </summary>
        private void calculaNumeroDeColunas(FluxoDeCaixaLayout2DTO fluxo, FiltroFluxoDeCaixaDTO filtro)
        {
            switch (filtro.Intervalo)
            {
                case "DIARIO":
                    fluxo.NumeroDeColunas = new ParametroDeSistemaRepository().ValorDeParametroAsInt("COLUNAS_FLUXO_DE_CAIXA_DIARIO");
                    break;

                case "SEMANAL":
                    fluxo.NumeroDeColunas = new ParametroDeSistemaRepository().ValorDeParametroAsInt("COLUNAS_FLUXO_DE_CAIXA_SEMANAL");
                    break;

                case "QUINZENAL":
                    fluxo.NumeroDeColunas = new ParametroDeSistemaRepository().ValorDeParametroAsInt("COLUNAS_FLUXO_DE_CAIXA_QUINZENAL");
                    break;

                case "MENSAL":
                    fluxo.NumeroDeColunas = new ParametroDeSistemaRepository().ValorDeParametroAsInt("COLUNAS_FLUXO_DE_CAIXA_MENSAL");
                    break;
            }
        }

        /// <summary>
        /// Daily columns have no DataFinal, so in that case the last column's start date becomes
        /// the end of the projection.
        /// </summary>
        private void calculaDataFinal(FluxoDeCaixaLayout2DTO fluxo)
        {
            var ultimaColuna = fluxo.Colunas.Last();
            fluxo.DataFinal = ultimaColuna.DataFinal.HasValue ? ultimaColuna.DataFinal.Value : ultimaColuna.DataInicial;
        }

        /// <summary>
        /// Each column is added to the list before its dates are set, so later iterations can read
        /// earlier columns through the list.
        /// </summary>
        private void inicializaColunas(FluxoDeCaixaLayout2DTO fluxo, FiltroFluxoDeCaixaDTO filtro)
        {
            for (int i = 0; i <= fluxo.NumeroDeColunas - 1; i++)
            {
                var coluna = new FluxoDeCaixaLayout2DTO.Coluna();

                fluxo.Colunas.Add(coluna);

                if (filtro.Intervalo.Equals("DIARIO"))
                {
                    // Daily: column i is the single day today plus i, matched by exact date in
                    // adicionaValor.
                    coluna.DataInicial = DateTime.Now.Date.AddDays(i);
                    coluna.DataFinal = null;
                    coluna.Descricao = coluna.DataInicial.ToString("dd/MM");
                }
                else if (filtro.Intervalo.Equals("SEMANAL"))
                {
                    // Weekly: walks back to the Monday of the current week; each later column
                    // starts the day after the previous one ends, giving seven-day Monday to
                    // Sunday spans labelled with week number and date range.
                    var monday = DateTime.Today;

                    while (monday.DayOfWeek != DayOfWeek.Monday)
                    {
                        monday = monday.AddDays(-1);
                    }

                    coluna.DataInicial = i == 0 ? monday : fluxo.Colunas[i - 1].DataFinal.Value.AddDays(1);
                    coluna.DataFinal = coluna.DataInicial.AddDays(6);

                    coluna.Descricao =
                            coluna.DataInicial.SemanaDoAno(DayOfWeek.Monday) + Environment.NewLine +
                            coluna.DataInicial.ToString("dd/MM") +
                            " - " +
                            coluna.DataFinal.Value.ToString("dd/MM");
                }
                else if (filtro.Intervalo.Equals("QUINZENAL"))
                {
                    if (i == 0)
                    {
                        coluna.DataInicial = DateTime.Now.Date;
                    }
                    else
                    {
                        // The current column is already in the list, so Count - 2 is the previous
                        // column. A previous start on day 10 gives day 16 of the same month; a
                        // start on day 16 or later gives day 1 of the next month.
                        var dataInicial = fluxo.Colunas[fluxo.Colunas.Count - 2].DataInicial;

                        coluna.DataInicial = dataInicial.Day >= 16 ?
                            new DateTime(dataInicial.Year, dataInicial.Month, 1).AddMonths(1) :
                            new DateTime(dataInicial.Year, dataInicial.Month, 16);
                    }

                    // Halves starting on or after day 16 end on the month's last day; others end
                    // on day 15. A first column starting today on day 20 therefore spans day 20 to
                    // month end.
                    coluna.DataFinal = coluna.DataInicial.Day >= 16 ?
                        (DateTime?)MyDate.UltimoDiaDoMes(coluna.DataInicial.Month, coluna.DataInicial.Year) :
                        new DateTime(coluna.DataInicial.Year, coluna.DataInicial.Month, 15);

                    coluna.Descricao = coluna.DataInicial.ToString("dd/MM") +
                        " - " +
                        coluna.DataFinal.Value.ToString("dd/MM");
                }
                else if (filtro.Intervalo.Equals("MENSAL"))
                {
                    // Monthly: column 0 starts today, and column i starts on day 1 of the month i
                    // months ahead; each ends on its month's last day, so the first column holds
                    // only the rest of the current month.
                    coluna.DataInicial = i > 0 ? new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(i) : DateTime.Today;

                    coluna.DataFinal = MyDate.UltimoDiaDoMes(coluna.DataInicial.Month, coluna.DataInicial.Year);

                    coluna.Descricao = coluna.DataInicial.ToString("MMM").Capitalize();
                }
            }
        }

        /// <summary>
        /// The root row is added to Itens first, the loaders fill the category and account tree
        /// under it, and only then are the tree rows appended, each category directly followed by
        /// its accounts.
        /// </summary>
        private void carregaIngressos(FluxoDeCaixaLayout2DTO fluxo, FiltroFluxoDeCaixaDTO filtro, List<SaldoEmContaCorrente> saldosEmContaCorrente)
        {
            fluxo.Ingressos = new FluxoDeCaixaLayout2DTO.Item
            {
                Descricao = "INGRESSOS",
                Nivel = 1,
                Valores = new decimal[fluxo.NumeroDeColunas],
                Itens = new Dictionary<int, FluxoDeCaixaLayout2DTO.Item>(),
            };

            fluxo.Itens.Add(fluxo.Ingressos);

            carregaSaldosPositivos(fluxo, saldosEmContaCorrente);

            carregaCreditosACompensar(fluxo, filtro);

            carregaContasAReceber(fluxo, filtro);

            // Services to bill are included only when the interface element with this id exists
            // and is flagged available.
            var elementoDeInterfaceFaturavel = new ElementoDeInterfaceRepository().ConsultaElemento(230);
            if (elementoDeInterfaceFaturavel != null && elementoDeInterfaceFaturavel.Disponivel)
                carregaServicosAFaturar(fluxo, filtro);

            // recuperaItem does not set Nivel, so levels are assigned here while flattening: 2 for
            // parent accounts, 3 for leaf accounts.
            foreach (var itemDeNivel1 in fluxo.Ingressos.Itens.Values)
            {
                itemDeNivel1.Nivel = 2;
                fluxo.Itens.Add(itemDeNivel1);
                foreach (var itemDeNivel2 in itemDeNivel1.Itens.Values)
                {
                    itemDeNivel2.Nivel = 3;
                    fluxo.Itens.Add(itemDeNivel2);
                }
            }
        }

        /// <summary>
        /// Positive balances count as inflow dated today, which adicionaValor puts in column 0,
        /// grouped under the parent of the balance's ledger account.
        /// </summary>
        private void carregaSaldosPositivos(FluxoDeCaixaLayout2DTO fluxo, List<SaldoEmContaCorrente> saldosEmContaCorrente)
        {
            var saldosPositivos = saldosEmContaCorrente.Where(s => s.Valor > 0).ToList();

            foreach (var saldo in saldosPositivos)
            {
                var conta = new ContaContabilRepository().ConsultaConta(saldo.IdContaContabil);
                if (conta == null) continue;

                // The ledger account must have a parent id here, since its Value is read directly.
                var categoria = recuperaItem(fluxo, fluxo.Ingressos.Itens, conta.IdContaMae.Value);

                var itemDoFluxo = recuperaItem(fluxo, categoria.Itens, saldo.IdContaContabil);

                adicionaValor(fluxo, itemDoFluxo, DateTime.Today, saldo.Valor);
            }
        }

        /// <summary>
        /// Projects receivables up to DataFinal for the selected companies. When
        /// QualquerUnidadeDeNegocio is false, rows without a business unit are excluded. An empty
        /// company selection matches no rows here.
        /// </summary>
        private void carregaContasAReceber(FluxoDeCaixaLayout2DTO fluxo, FiltroFluxoDeCaixaDTO filtro)
        {
            var query = Db.GetTable<IngressoProjetadoDBView>()
                .Where(contaAReceber =>
                    contaAReceber.DataFluxoDeCaixa <= fluxo.DataFinal &&
                    filtro.Empresas.SelectedIds().Contains(contaAReceber.IdEmpresa) &&
                    (filtro.QualquerUnidadeDeNegocio || contaAReceber.IdUnidadeDeNegocio != null && filtro.UnidadesDeNegocio.SelectedIds() .Contains(contaAReceber.IdUnidadeDeNegocio.Value)))
                .Select(contaAReceber => new
                {
                    contaAReceber.DataFluxoDeCaixa,
                    contaAReceber.IdCliente,
                    contaAReceber.IdContaContabil,
                    contaAReceber.IdContaMae,
                    contaAReceber.IdEmpresa,
                    contaAReceber.SaldoAReceber,
                    contaAReceber.ValorDaPartida,
                    contaAReceber.ValorDoLancamento
                });

            var contasAReceber = query.ToList();

            foreach (var contaAReceber in contasAReceber)
            {
                var categoria = recuperaItem(fluxo, fluxo.Ingressos.Itens, contaAReceber.IdContaMae);

                var itemDoFluxo = recuperaItem(fluxo, categoria.Itens, contaAReceber.IdContaContabil);

                // Only this partida's share of the remaining balance is projected: SaldoAReceber
                // 1000 with a partida of 250 in a lancamento of 1000 gives 250.00, rounded to two
                // decimals.
                var saldo = decimal.Round(contaAReceber.SaldoAReceber * (contaAReceber.ValorDaPartida / contaAReceber.ValorDoLancamento), 2);
                adicionaValor(fluxo, itemDoFluxo, contaAReceber.DataFluxoDeCaixa, saldo);

                //agora, o total vai se subtraindo pelo adiantamento de cliente (caso ele exista)
                if (!considerarAdiantamentosAFornecedores) continue;

                // A client's advance applies only to receivables of the same company, and it is
                // consumed in the order the receivables are iterated.
                if (!adiantamentosDeClientes.Contains(contaAReceber.IdCliente)) continue;

                var adiantamento = adiantamentosDeClientes[contaAReceber.IdCliente].FirstOrDefault(s => s.IdEmpresa == contaAReceber.IdEmpresa);

                if (adiantamento == null || adiantamento.SaldoFluxoDeCaixa <= 0) continue;

                // The offset is capped at the projected amount. With 300 left and a saldo of 200,
                // -200 is added and 100 remains; a next saldo of 150 gets -100, the advance
                // reaches 0, and it is skipped afterwards.
                var valorAlocado = adiantamento.SaldoFluxoDeCaixa > saldo ? -saldo : -adiantamento.SaldoFluxoDeCaixa;

                adiantamento.SaldoFluxoDeCaixa += valorAlocado;

                adicionaValor(fluxo, itemDoFluxo, contaAReceber.DataFluxoDeCaixa, valorAlocado);
            }
        }

        /// <summary>
        /// Adds billable items in one of three pending billing states, due up to DataFinal, for the
        /// selected companies and units. Each contributes its full ValorTotal on its due date under
        /// the parent of its revenue account.
        /// </summary>
        private void carregaServicosAFaturar(FluxoDeCaixaLayout2DTO fluxo, FiltroFluxoDeCaixaDTO filtro)
        {
            var faturaveis = Db.GetTable<FaturavelDBView>();
            var contas = Db.GetTable<ContaContabilEntity>();

            // The join supplies the parent account id for the category row; billable items whose
            // revenue account is not found are dropped by the inner join.
            var query = faturaveis.Join(
                    contas,
                    faturavel => faturavel.IdContaDeReceita,
                    conta => conta.Id,
                    (faturavel, conta) => new
                    {
                        faturavel,
                        conta
                    })
                .Where(h =>
                    (h.faturavel.Situacao == "Faturamento autorizado" ||
                     h.faturavel.Situacao == "Aguardando autorização" ||
                     h.faturavel.Situacao == "Aguardando encaminhamento") &&
                     h.faturavel.DataDeVencimento <= fluxo.DataFinal &&
                     filtro.Empresas.SelectedIds().Contains(h.faturavel.IdEmpresa) &&
                     (filtro.QualquerUnidadeDeNegocio || filtro.UnidadesDeNegocio.SelectedIds().Contains(h.faturavel.IdUnidadeDeNegocio)))
                .Select(h => new
                {
                    IdContaMae = h.conta.IdContaMae,
                    IdConta = h.conta.Id,
                    ValorTotal = h.faturavel.ValorTotal,
                    DataDeVencimento = h.faturavel.DataDeVencimento,
                });

            // The query is enumerated directly, so it executes when this loop starts.
            foreach (var ingresso in query)
            {
                // The revenue account must have a parent id, since its Value is read directly.
                var categoria = recuperaItem(fluxo, fluxo.Ingressos.Itens, ingresso.IdContaMae.Value);

                var itemDoFluxo = recuperaItem(fluxo, categoria.Itens, ingresso.IdConta);

                var valor = ingresso.ValorTotal;
                adicionaValor(fluxo, itemDoFluxo, ingresso.DataDeVencimento, valor);
            }
        }

        /// <summary>
        /// Mirrors carregaIngressos for outflows: root row first, then the loaders, then the
        /// flattened tree with levels 2 and 3.
        /// </summary>
        private void carregaDesembolsos(FluxoDeCaixaLayout2DTO fluxo, FiltroFluxoDeCaixaDTO filtro, List<SaldoEmContaCorrente> saldosEmContaCorrente)
        {
            fluxo.Desembolsos = new FluxoDeCaixaLayout2DTO.Item
            {
                Descricao = "DESEMBOLSOS",
                Nivel = 1,
                Valores = new decimal[fluxo.NumeroDeColunas],
                Itens = new Dictionary<int, FluxoDeCaixaLayout2DTO.Item>(),
            };

            fluxo.Itens.Add(fluxo.Desembolsos);

            carregaSaldosNegativos(fluxo, saldosEmContaCorrente);

            carregaDebitosACompensar(fluxo, filtro);

            carregaContasAPagar(fluxo, filtro);

            carregaOrdensDeCompra(fluxo, filtro);

            foreach (var itemDeNivel1 in fluxo.Desembolsos.Itens.Values)
            {
                itemDeNivel1.Nivel = 2;
                fluxo.Itens.Add(itemDeNivel1);
                foreach (var itemDeNivel2 in itemDeNivel1.Itens.Values)
                {
                    itemDeNivel2.Nivel = 3;
                    fluxo.Itens.Add(itemDeNivel2);
                }
            }
        }

        /// <summary>
        /// Negative balances move to DESEMBOLSOS with the sign flipped, so an overdraft of -400
        /// shows as an outflow of 400 in column 0.
        /// </summary>
        private void carregaSaldosNegativos(FluxoDeCaixaLayout2DTO fluxo, List<SaldoEmContaCorrente> saldosEmContaCorrente)
        {
            var saldosNegativos = saldosEmContaCorrente.Where(s => s.Valor < 0).ToList();

            foreach (var saldo in saldosNegativos)
            {
                var conta = new ContaContabilRepository().ConsultaConta(saldo.IdContaContabil);
                if (conta == null) continue;

                var categoria =
                    recuperaItem(fluxo, fluxo.Desembolsos.Itens, conta.IdContaMae.Value);

                var itemDoFluxo = recuperaItem(fluxo, categoria.Itens, saldo.IdContaContabil);

                adicionaValor(fluxo, itemDoFluxo, DateTime.Today, -saldo.Valor);
            }
        }

        /// <summary>
        /// Unlike receivables, an empty company selection applies no company filter. Choosing any
        /// business unit is expressed as an empty unit list, which disables the unit condition.
        /// </summary>
        private void carregaContasAPagar(FluxoDeCaixaLayout2DTO fluxo, FiltroFluxoDeCaixaDTO filtro)
        {
            var idsEmpresas = filtro.Empresas.SelectedIds();
            var idsUnidades = filtro.QualquerUnidadeDeNegocio ? new List<int>() : filtro.UnidadesDeNegocio.SelectedIds();

            var query = Db.GetTable<DesembolsoProjetadoDBView>()
                .Where(contaAPagar =>
                    contaAPagar.DataFluxoDeCaixa <= fluxo.DataFinal &&
                    (idsEmpresas.Count == 0 || idsEmpresas.Contains(contaAPagar.IdEmpresa)) &&
                    (idsUnidades.Count == 0 || (contaAPagar.IdUnidadeDeNegocio != null && idsUnidades.Contains(contaAPagar.IdUnidadeDeNegocio.Value))))
                .Select(contaAPagar => new
                {
                    contaAPagar.DataFluxoDeCaixa,
                    contaAPagar.IdContaAPagar,
                    contaAPagar.IdContaContabil,
                    contaAPagar.IdContaMae,
                    contaAPagar.IdEmpresa,
                    contaAPagar.IdFornecedor,
                    contaAPagar.SaldoAPagar,
                    contaAPagar.ValorDaPartida,
                    contaAPagar.ValorDoLancamento
                });

            var contasAPagar = query.ToList();

            // Sums ValorDaPartida per payable over the fetched rows only, so the divisor covers
            // just the partidas that passed the date, company and unit filters.
            var somaDasPartidas = contasAPagar.GroupBy(contaAPagar => contaAPagar.IdContaAPagar).Select(grupo => new
            {
                IdContaAPagar = grupo.Key,
                Valor = grupo.Sum(row => row.ValorDaPartida)
            });

            var somaDasPartidasDict = somaDasPartidas.ToDictionary(contaAPagar => contaAPagar.IdContaAPagar);

            foreach (var contaAPagar in contasAPagar)
            {
                var categoria = recuperaItem(fluxo, fluxo.Desembolsos.Itens, contaAPagar.IdContaMae);

                var itemDoFluxo = recuperaItem(fluxo, categoria.Itens, contaAPagar.IdContaContabil);
                
                //a diferença do contas a receber para o contas a pagar está aqui. o Valor da partida pode não bater com o total do lancamento
                //a segunda soma é nescessária para rateios parciais, onde podemos ter um valor de 600 dividido entre 400 e 200
                var totalLancamento = somaDasPartidasDict[contaAPagar.IdContaAPagar].Valor;
                // Example: SaldoAPagar 300 with partidas of 400 and 200 gives 200.00 and 100.00.
                var saldo = decimal.Round(contaAPagar.SaldoAPagar * (contaAPagar.ValorDaPartida / totalLancamento), 2);

                adicionaValor(fluxo, itemDoFluxo, contaAPagar.DataFluxoDeCaixa, saldo);

                //agora, o total vai se subtraindo pelo adiantamento de fornecedor (caso ele exista)
                if (!considerarAdiantamentosAFornecedores) continue;

                // Supplier advances are consumed in payable iteration order; the first payable for
                // a supplier and company takes as much as it can.
                if (!adiantamentosAFornecedores.Contains(contaAPagar.IdFornecedor)) continue;

                var adiantamento = adiantamentosAFornecedores[contaAPagar.IdFornecedor].FirstOrDefault(s => s.IdEmpresa == contaAPagar.IdEmpresa);

                if (adiantamento == null || adiantamento.SaldoFluxoDeCaixa <= 0) continue;

                // With an advance of 500 against a saldo of 800, -500 is added, leaving the row at
                // 300 and the advance at 0.
                var valorAlocado = adiantamento.SaldoFluxoDeCaixa > saldo ? -saldo : -adiantamento.SaldoFluxoDeCaixa;

                adiantamento.SaldoFluxoDeCaixa += valorAlocado;

                adicionaValor(fluxo, itemDoFluxo, contaAPagar.DataFluxoDeCaixa, valorAlocado);
            }
        }




        /// <summary>
        /// Amounts of one purchase order with two derived values: ValorRecebido is total minus what
        /// is still to receive, and ValorADescartarDoFluxo is what is still to receive minus what
        /// was already discarded. A total of 1000, 600 to receive and 250 discarded give 400 and
        /// 350.
        /// </summary>
        private class OrdemDeCompra
        {
            public int IdOrdem { get; set; }

            public decimal ValorTotal { get; set; }

            public decimal ValorAReceber { get; set; }

            public decimal ValorRecebido
            {
                get { return ValorTotal - ValorAReceber; }
            }

            public decimal ValorDescartadoDoFluxo { get; set; }

            public decimal ValorADescartarDoFluxo
            {
                get { return ValorAReceber - ValorDescartadoDoFluxo; }
            }

            public decimal ValorAlocadoNoFluxo { get; set; }
        }

        /// <summary>
        /// One instalment of a purchase order, with its company, supplier, due date and amount.
        /// </summary>
        private class ParcelaDeOrdemDeCompra
        {
            public int IdOrdem { get; set; }

            public int IdEmpresa { get; set; }

            public int IdFornecedor { get; set; }

            public DateTime DataVencimento { get; set; }

            public decimal Valor { get; set; }
        }

        /// <summary>
        /// Rolls leaf values up into the two roots, then builds SALDO as a running total: ingressos
        /// of 100 and 50 with desembolsos of 30 and 80 give 70, then 40. The SALDO row is appended
        /// last to Itens.
        /// </summary>
        private void calcula(FluxoDeCaixaLayout2DTO fluxo)
        {
            calculaItem(fluxo, fluxo.Ingressos);
            calculaItem(fluxo, fluxo.Desembolsos);

            fluxo.Saldo = new FluxoDeCaixaLayout2DTO.Item { Descricao = "SALDO", Nivel = 1, Valores = new decimal[fluxo.NumeroDeColunas] };

            fluxo.Itens.Add(fluxo.Saldo);

            for (int i = 0; i < fluxo.NumeroDeColunas; i++)
            {
                fluxo.Saldo.Valores[i] = fluxo.Ingressos.Valores[i] - fluxo.Desembolsos.Valores[i];

                if (i > 0) fluxo.Saldo.Valores[i] += fluxo.Saldo.Valores[i - 1];
            }
        }

        /// <summary>
        /// Depth-first: each child is completed before being added into its parent column by
        /// column. Childless rows keep their own values, while rows with children add their
        /// children's totals to what they already hold, so this must run once per build.
        /// </summary>
        private void calculaItem(FluxoDeCaixaLayout2DTO fluxo, FluxoDeCaixaLayout2DTO.Item item)
        {
            if (item.Itens == null || !item.Itens.Values.Any()) return;

            foreach (var itemDoNivelAbaixo in item.Itens.Values)
            {
                calculaItem(fluxo, itemDoNivelAbaixo);

                for (int i = 0; i < fluxo.NumeroDeColunas; i++)
                {
                    item.Valores[i] += itemDoNivelAbaixo.Valores[i];
                }
            }
        }

        /// <summary>
        /// Dates up to today, overdue ones included, go to column 0. Otherwise the first column
        /// containing the date wins; the loop stops before the last column, so a date matching no
        /// earlier column lands in the last one.
        /// </summary>
        private void adicionaValor(FluxoDeCaixaLayout2DTO fluxo, FluxoDeCaixaLayout2DTO.Item item, DateTime data, decimal valor)
        {
            if (data <= DateTime.Today)
            {
                item.Valores[0] += valor;
                return;
            }

            int i = 0;
            for (; i < fluxo.Colunas.Count - 1; i++)
            {
                var coluna = fluxo.Colunas[i];

                if (coluna.DataFinal.HasValue)
                {
                    if (data >= coluna.DataInicial && data <= coluna.DataFinal.Value) break;
                }
                else
                {
                    // Daily columns have no end date and match only on exact equality with their
                    // start.
                    if (data == coluna.DataInicial) break;
                }
            }

            item.Valores[i] += valor;
        }

        /// <summary>
        /// Get-or-create by ledger account id within one level's dictionary. A new row gets a
        /// zeroed value array sized to the column count and an empty child dictionary; when the
        /// account is not found its description is NÃO CONTABILIZADO.
        /// </summary>
        private FluxoDeCaixaLayout2DTO.Item recuperaItem(FluxoDeCaixaLayout2DTO fluxo, Dictionary<int, FluxoDeCaixaLayout2DTO.Item> itens, int idContaContabil)
        {
            if (itens.ContainsKey(idContaContabil)) return itens[idContaContabil];

            var conta = new ContaContabilRepository().ConsultaConta(idContaContabil) ??
                new Domain.ContabilidadeGerencial.ContaContabilBO { Nome = "NÃO CONTABILIZADO" };

            var itemDoFluxo = new FluxoDeCaixaLayout2DTO.Item
            {
                IdContaContabil = idContaContabil,
                Descricao = conta.Nome,
                Valores = new decimal[fluxo.NumeroDeColunas],
                Itens = new Dictionary<int, FluxoDeCaixaLayout2DTO.Item>(),
            };

            itens.Add(itemDoFluxo.IdContaContabil, itemDoFluxo);
            return itemDoFluxo;
        }

        /// <summary>
        /// Balance per selected current account is its current reconciliation Saldo plus the net of
        /// its movements due up to today, excluding Situacao R. ENTRADA counts positive and any
        /// other nature negative, so a reconciliation of 1000 with entries of 300 and exits of 500
        /// gives 800.
        /// </summary>
        private List<SaldoEmContaCorrente> carregaSaldosEmContaCorrente(FiltroFluxoDeCaixaDTO filtro)
        {
            var contas =
                 new ContaContabilRepository()
                     .ListaContas()
                     .ToDictionary(c => c.Id);

            var contasCorrentes = new ContaCorrenteReader()
                .ListaContasPermitidas()
                .Where(contaCorrente => filtro.Contas.SelectedIds().Contains(contaCorrente.Id));

            var listaDeContasCorrentes = contasCorrentes.ToList();

            var saldosIniciais =
                    new ConciliacoesDeSaldosReader()
                        .ListaConciliacoesAtuais()
                        .Itens
                        .ToDictionary(c => c.IdContaCorrente);

            var query =
                Db.GetTable<MovimentacaoFinanceiraEntity>()
                    .Where(movimentacao => 
                        movimentacao.Situacao != "R" &&
                        movimentacao.DataVencimento <= DateTime.Today &&
                        filtro.Contas.SelectedIds().Contains(movimentacao.IdContaCorrente))
                    .GroupBy(movimentacao => movimentacao.IdContaCorrente);

            var movimentacoesPorConta = query.Select(grupo => new
            {
                IdContaCorrente = grupo.Key,
                Valor = grupo.Sum(m => m.Natureza == "ENTRADA" ? m.Valor : -m.Valor)
            }).ToDictionary(m => m.IdContaCorrente);

            var saldos = new List<SaldoEmContaCorrente>();

            foreach (var contaCorrente in listaDeContasCorrentes)
            {
                // IdContaContabil must have a value for every selected account, since Value is
                // read before any check.
                var saldo = new SaldoEmContaCorrente
                {
                    IdContaContabil = contaCorrente.IdContaContabil.Value
                };

                if (saldosIniciais.ContainsKey(contaCorrente.Id))
                    saldo.Valor += saldosIniciais[contaCorrente.Id].Saldo;

                if (movimentacoesPorConta.ContainsKey(contaCorrente.Id))
                    saldo.Valor += movimentacoesPorConta[contaCorrente.Id].Valor;

                // Zero balances are skipped so they produce no row on either side, and balances
                // whose ledger account is absent from ListaContas are dropped next.
                if (saldo.Valor == 0) continue;

                if (!contas.ContainsKey(contaCorrente.IdContaContabil.Value)) continue;

                saldos.Add(saldo);
            }

            return saldos;
        }
    }
}
