/*
 * Builds a projected cash-flow grid: a tree of items whose Valores arrays hold one amount per date
 * column, plus a running balance row. MontaFluxo runs a fixed sequence of steps. It reads system
 * parameters, builds the column date ranges and loads opening account balances. It then adds the
 * inflow and outflow subtrees from balances, future account movements and billable services. Last,
 * it rolls child amounts up into their parents and a cumulative balance. Every item is appended to
 * the shared fluxo.Itens list with a key from recuperaChave and a ParentKey linking it to its
 * parent. Nivel is 1 for roots, 2 for groups and 3 for leaves. calcula relies on the Tipo names
 * given to groups and leaves matching its own table.
 */
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain;
using Domain.helper;
using Domain.helper.role;
using Domain.repository;
using Infra.TypeExtension;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.Linq;
using ConciliacoesDeSaldoDTO = DataTransfer.DTO.ConciliacoesDeSaldoDTO;
using DocumentoReceberDBView = DataAccess.DBView.DocumentoReceberDBView;
using FaturavelDBView = DataAccess.DBView.FaturavelDBView;

namespace DataAccess.Reader
{
    public partial class FluxoDeCaixaProjetadoReader : BasicReader
    {
        /// <summary>
        /// Opening position of one current account: the reconciled balance plus the net of
        /// movements not yet reconciled. For example, 1000 reconciled and -300 pending gives a
        /// SaldoAtual of 700.
        /// </summary>
        private class Saldo
        {
            public int IdContaCorrente { get; set; }

            /// <summary>
            /// Account category text, which montaSaldosPositivos and montaSaldosNegativos match
            /// exactly against values such as "DINHEIRO" or "PASSIVO".
            /// </summary>
            public String TipoDeConta { get; set; }

            public String NomeDaContaCorrente { get; set; }

            /// <summary>
            /// Taken from the current reconciliation of the account, or 0 when the account has
            /// none.
            /// </summary>
            public Decimal SaldoReconciliado { get; set; }

            /// <summary>
            /// Net of unreconciled movements due up to today, with entries positive and all other
            /// natures negative.
            /// </summary>
            public Decimal ValorDaMovimentacaoNaoConciliada { get; set; }

            public Decimal SaldoAtual => SaldoReconciliado + ValorDaMovimentacaoNaoConciliada;
        }

        /// <summary>
        /// Amounts of a purchase order used for cash-flow allocation, where the computed properties
        /// derive from the stored ones. With ValorTotal 1000 and ValorAReceber 400, ValorRecebido
        /// is 600. With ValorDescartadoDoFluxo 250, ValorADescartarDoFluxo is then 350.
        /// </summary>
        private class OrdemDeCompra
        {
            public Int32 IdOrdem { get; set; }
            public Decimal ValorTotal { get; set; }
            public Decimal ValorAReceber { get; set; }
            public Decimal ValorRecebido => ValorTotal - ValorAReceber;
            public Decimal ValorDescartadoDoFluxo { get; set; }
            public Decimal ValorADescartarDoFluxo => ValorRecebido - ValorDescartadoDoFluxo;
            public Decimal ValorAlocadoNoFluxo { get; set; }
        }

        /// <summary>
        /// One instalment of a purchase order, with its due date and amount and the company and
        /// supplier it belongs to.
        /// </summary>
        private class ParcelaDeOrdemDeCompra
        {
            public Int32 IdOrdem { get; set; }
            public Int32 IdEmpresa { get; set; }
            public Int32 IdFornecedor { get; set; }
            public DateTime DataVencimento { get; set; }
            public Decimal Valor { get; set; }
            public String NomeDoFornecedor { get; set; }
        }

        /// <summary>
        /// The flow being built. Items and columns accumulate on this one instance, and nothing
        /// here clears them between MontaFluxo calls.
        /// </summary>
        private readonly FluxoDeCaixaDTO fluxo = new FluxoDeCaixaDTO
        {
            Itens = new BindingList<FluxoDeCaixaDTO.ItemDeFluxoDeCaixaDTO>()
        };
        /// <summary>
        /// Last key handed out by recuperaChave. It starts at 0, so the first key is 1 and 0 is
        /// left to mark the ParentKey of root items.
        /// </summary>
        private Int32 currentKey;
        /// <summary>
        /// Set from a system parameter by both recuperaAdiantamentos methods. The two dictionaries
        /// below are filled only when it is true and otherwise keep their default.
        /// </summary>
        private Boolean considerarAdiantamentosAFornecedores;
        /// <summary>
        /// Supplier advances with a negative balance, keyed by ChaveEmpresaClienteFornecedor, with
        /// SaldoFluxoDeCaixa holding the positive amount.
        /// </summary>
        private Dictionary<String, SaldoDeAdiantamentoDTO> saldosDeAdiantamentosAFornecedores;
        /// <summary>
        /// Client advances as of today, keyed by ChaveEmpresaCliente, with SaldoFluxoDeCaixa copied
        /// from Saldo.
        /// </summary>
        private Dictionary<String, AdiantamentosDeClientesDTO.Item> saldosDeAdiantamentosDeClientes;

        /// <summary>
        /// The order of steps matters. The column count must be read before columns are built, and
        /// columns must exist before any dated amount is placed. calcula must run after every item,
        /// including the Saldo row, has been added.
        /// </summary>
        public FluxoDeCaixaDTO MontaFluxo(FiltroDoFluxoDeCaixaProjetadoDTO filtro)
        {
            recuperaAdiantamentosAFornecedores();

            recuperaAdiantamentosDeClientes();

            carregaNumeroDeColunas(filtro);

            inicializaColunas(filtro);

            // Balances are loaded once and shared: the inflow side takes the accounts above zero
            // and the outflow side those below zero.
            var saldosIniciais = carregaSaldosIniciais(filtro);

            montaIngressos(filtro, saldosIniciais);

            montaDesembolsos(filtro, saldosIniciais);

            montaSaldo();

            // Rolls leaf values into groups, groups into Ingressos and Desembolsos, and those two
            // into the cumulative Saldo row.
            calcula();

            return fluxo;
        }

        /// <summary>
        /// Computes each selected account's current balance and returns only the nonzero ones.
        /// Accounts, reconciliations and movements are filtered by the chosen accounts. Accounts
        /// and reconciliations are also filtered by business unit unless any unit is allowed. A
        /// reconciliation or movement total missing for an account counts as 0.
        /// </summary>
        private List<Saldo> carregaSaldosIniciais(FiltroDoFluxoDeCaixaProjetadoDTO filtro)
        {
            var dtoDTO = new ConciliacoesDeSaldosReader().ListaConciliacoesAtuais();

            // A reconciliation without a business unit passes only when any unit is allowed.
            var conciliacoes = dtoDTO.Itens
                .Where(conciliacao => filtro.IdsContasCorrentes.Contains(conciliacao.IdContaCorrente) &&
                    (filtro.QualquerUnidadeDeNegocio ||
                        (conciliacao.IdUnidadeDeNegocio.HasValue && filtro.IdsUnidadesDeNegocio.Contains(conciliacao.IdUnidadeDeNegocio.Value))));

            // ToDictionary throws on a repeated key, so this expects at most one current
            // reconciliation per account.
            var dictionaryConciliacoes = conciliacoes.ToDictionary(c => c.IdContaCorrente);

            // Sums, per account, every movement not in situation "R" and due today or earlier.
            // ENTRADA adds its value and any other nature subtracts it.
            var ultimasMovimentacoes = Db.GetTable<MovimentacaoFinanceiraEntity>()
                .Where(movimentacao =>
                    movimentacao.Situacao != "R" &&
                    movimentacao.DataVencimento <= DateTime.Today &&
                    filtro.IdsContasCorrentes.Contains(movimentacao.IdContaCorrente))
                .GroupBy(movimentacao => movimentacao.IdContaCorrente)
                .Select(grupo => new
                {
                    IdContaCorrente = grupo.Key,
                    ValorDaMovimentacao = grupo.Sum(m => (m.Natureza == "ENTRADA" ? m.Valor : -m.Valor))
                });

            var dictionaryUltimasMovimentacoes = ultimasMovimentacoes.ToDictionary(m => m.IdContaCorrente);

            var contasCorrentes = Db.GetTable<ContaCorrenteEntity>()
                .Where(conta => filtro.IdsContasCorrentes.Contains(conta.Id) && (filtro.QualquerUnidadeDeNegocio ||
                    (conta.IdUnidadeDeNegocio != null && filtro.IdsUnidadesDeNegocio.Contains(conta.IdUnidadeDeNegocio.Value))))
                .Select(conta => new Saldo
                {
                    IdContaCorrente = conta.Id,
                    TipoDeConta = conta.TipoDeConta,
                    NomeDaContaCorrente = conta.Nome
                });

            // Materialized so the loop below sets the computed fields on the same objects that are
            // filtered and returned.
            var saldos = contasCorrentes.ToList();

            foreach (var saldo in saldos)
            {
                saldo.SaldoReconciliado = dictionaryConciliacoes.ContainsKey(saldo.IdContaCorrente) ? 
                    dictionaryConciliacoes[saldo.IdContaCorrente].Saldo : 
                    0;

                saldo.ValorDaMovimentacaoNaoConciliada = dictionaryUltimasMovimentacoes.ContainsKey(saldo.IdContaCorrente) ? 
                    dictionaryUltimasMovimentacoes[saldo.IdContaCorrente].ValorDaMovimentacao : 
                    0;
            }

            // Accounts whose reconciled and pending amounts cancel out, such as 500 and -500, get
            // no row on either side of the flow.
            var saldosSemerSaldoDezero = saldos.Where(s => s.SaldoAtual != 0).ToList();

            return saldosSemerSaldoDezero;
        }

        /// <summary>
        /// Runs only when the parameter is on. Keeps supplier advances with IdClienteFornecedor
        /// above 0 and a negative balance, and flips the sign, so a Saldo of -800 gives a
        /// SaldoFluxoDeCaixa of 800.
        /// </summary>
        private void recuperaAdiantamentosAFornecedores()
        {
            considerarAdiantamentosAFornecedores = new ParametroDeSistemaRepository().ValorDeParametroAsBool("CONSIDERAR_ADIANTAMENTOS_A_FORNECEDORES_NO_FLUXO");
            if (!considerarAdiantamentosAFornecedores)
                return;

            var saldos = new AdiantamentosAFornecedoresReader().ListaSaldos().Where(s => s.IdClienteFornecedor > 0 && s.Saldo < 0);
            foreach (var saldo in saldos)
            {
                saldo.SaldoFluxoDeCaixa = -saldo.Saldo;
            }
            this.saldosDeAdiantamentosAFornecedores = saldos.ToDictionary(s => s.ChaveEmpresaClienteFornecedor);
        }

        private void recuperaAdiantamentosDeClientes()
        {
            // Gated by the same parameter name as the supplier advances, and it writes the same
            // flag again.
            considerarAdiantamentosAFornecedores = new ParametroDeSistemaRepository().ValorDeParametroAsBool("CONSIDERAR_ADIANTAMENTOS_A_FORNECEDORES_NO_FLUXO");
            if (!considerarAdiantamentosAFornecedores)
                return;

            var filtro = new FiltroDeAdiantamentosDeClientesDTO
            {
                DataDeReferencia = DateTime.Today
            };

            var saldos = new AdiantamentosDeClientesReader().ListaAdiantamentos(filtro);
            foreach (var saldo in saldos.Itens)
            {
                saldo.SaldoFluxoDeCaixa = saldo.Saldo;
            }
            // ToDictionary throws if two items share ChaveEmpresaCliente.
            this.saldosDeAdiantamentosDeClientes = saldos.Itens.ToDictionary(s => s.ChaveEmpresaCliente);
        }

        /// <summary>
        /// Reads the column count for the chosen interval from that interval's own system
        /// parameter. An Intervalo other than the four handled reads no parameter and leaves
        /// NumeroDeColunas as it was.
        /// </summary>
        private void carregaNumeroDeColunas(FiltroDoFluxoDeCaixaProjetadoDTO filtro)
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
        /// Builds NumeroDeColunas columns with their date ranges and captions. Each interval
        /// anchors its first column on today, or for weekly on the Monday of the current week. Each
        /// column is added to the list before its dates are set, so later iterations can read
        /// earlier ones by index.
        /// </summary>
        private void inicializaColunas(FiltroDoFluxoDeCaixaProjetadoDTO filtro)
        {
            fluxo.Colunas = new List<FluxoDeCaixaDTO.ColunaDTO>();

            // Steps back day by day to the Monday on or before today, and stays put when today is
            // a Monday.
            var primeiraSegunda = DateTime.Now.Date;

            while (primeiraSegunda.DayOfWeek != DayOfWeek.Monday)
            {
                primeiraSegunda = primeiraSegunda.AddDays(-1);
            }

            for (var i = 0; i <= fluxo.NumeroDeColunas - 1; i++)
            {
                var coluna = new FluxoDeCaixaDTO.ColunaDTO();
                fluxo.Colunas.Add(coluna);

                if (filtro.Intervalo.Equals("DIARIO"))
                {
                    // Daily columns cover one day each, so DataFinal is left null and aplicaValor
                    // matches them by DataInicial alone.
                    coluna.DataInicial = DateTime.Now.Date.AddDays(i);
                    coluna.DataFinal = null;
                    coluna.Descricao = coluna.DataInicial.ToString("dd/MM");
                }
                else if (filtro.Intervalo.Equals("SEMANAL"))
                {
                    // Each week starts the day after the previous week's end. With today a
                    // Wednesday, the first column runs from this week's Monday to Sunday and the
                    // next from the following Monday.
                    coluna.DataInicial = i == 0 ? primeiraSegunda : (fluxo.Colunas[i - 1].DataFinal.Value).AddDays(1);
                    coluna.DataFinal = coluna.DataInicial.AddDays(6);
                    // The caption is the week number, a line break and the day range.
                    coluna.Descricao = coluna.DataInicial.SemanaDoAno(DayOfWeek.Monday) + Environment.NewLine +
                        coluna.DataInicial.ToString("dd/MM") + " - " +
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
                        // one.
                        var dataAnterior = fluxo.Colunas[fluxo.Colunas.Count - 2].DataInicial;

                        // Half-months alternate. A start on the 16th or later moves to the 1st of
                        // the next month, and an earlier start moves to the 16th of the same
                        // month. Starting on day 10, the columns begin on day 10, then day 16,
                        // then day 1 of the next month.
                        if (dataAnterior.Day >= 16)
                        {
                            coluna.DataInicial = new DateTime(dataAnterior.Year, dataAnterior.Month, 1).AddMonths(1);
                        }
                        else
                        {
                            coluna.DataInicial = new DateTime(dataAnterior.Year, dataAnterior.Month, 16);
                        }
                    }

                    // A column starting on the 16th or later ends on the last day of its month,
                    // otherwise on the 15th, so a start on day 10 gives the range 10 to 15.
                    coluna.DataFinal = coluna.DataInicial.Day >= 16 ? 
                        MyDate.UltimoDiaDoMes(coluna.DataInicial.Month, coluna.DataInicial.Year) : 
                        new DateTime(coluna.DataInicial.Year, coluna.DataInicial.Month, 15);
                    
                    coluna.Descricao = coluna.DataInicial.ToString("dd/MM") + " - " + coluna.DataFinal.Value.ToString("dd/MM");
                }
                else if (filtro.Intervalo.Equals("MENSAL"))
                {
                    // The first month starts today and later ones on the 1st of the month i months
                    // ahead, each ending on its month's last day. The caption is the abbreviated
                    // month name, capitalized.
                    coluna.DataInicial = i == 0 ? 
                        DateTime.Now.Date : 
                        new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(i);
                    
                    coluna.DataFinal = MyDate.UltimoDiaDoMes(coluna.DataInicial.Month, coluna.DataInicial.Year);
                    coluna.Descricao = MyString.Capitalize(coluna.DataInicial.ToString("MMM"));
                }
            }
        }

        /// <summary>
        /// Adds the Ingressos root with ParentKey 0, then the following in order. First the
        /// positive balance groups for five account types and the future credits per account. Then
        /// the receivables header, filled by montaContasAReceber. Last, when enabled, the services
        /// to invoice.
        /// </summary>
        private void montaIngressos(FiltroDoFluxoDeCaixaProjetadoDTO filtro, IEnumerable<Saldo> saldosIniciais)
        {
            var ingresso = new FluxoDeCaixaDTO.ItemDeFluxoDeCaixaDTO
            {
                Key = recuperaChave(),
                ParentKey = 0,
                IsCollapsed = true,
                Descricao = "Ingressos",
                Tipo = "Ingressos",
                Nivel = 1,
                Valores = new Decimal?[fluxo.NumeroDeColunas]
            };
            fluxo.Itens.Add(ingresso);

            montaSaldosPositivos(saldosIniciais, "DINHEIRO", "SaldoPositivoDinheiro", "ContaDinheiroSaldoPositivo", "Saldos em dinheiro", ingresso.Key);
            montaSaldosPositivos(saldosIniciais, "BANCO CONTA MOVIMENTO", "SaldoPositivoBanco", "ContaBancoSaldoPositivo", "Saldos em bancos conta movimento", ingresso.Key);
            montaSaldosPositivos(saldosIniciais, "APLICAÇÃO", "SaldoPositivoAplicacao", "ContaAplicacaoSaldoPositivo", "Saldos em aplicações financeiras", ingresso.Key);
            montaSaldosPositivos(saldosIniciais, "PASSIVO", "SaldoPositivoPassivo", "ContaPassivoSaldoPositivo", "Saldos credores em cartões de crédito", ingresso.Key);
            montaSaldosPositivos(saldosIniciais, "COMPENSAÇÃO", "SaldoPositivoCompensacao", "ContaCompensacaoSaldoPositivo", "Saldos em contas de compensação", ingresso.Key);

            montaCreditosACompensar(filtro, ingresso.Key);

            var contasAReceber = new FluxoDeCaixaDTO.ItemDeFluxoDeCaixaDTO
            {
                Key = recuperaChave(),
                ParentKey = ingresso.Key,
                IsCollapsed = true,
                Descricao = "Contas a receber",
                Tipo = "TotalContaAReceber",
                Nivel = 2,
                Valores = new Decimal?[fluxo.NumeroDeColunas]
            };
            fluxo.Itens.Add(contasAReceber);

            montaContasAReceber(filtro, contasAReceber.Key);

            // The services group is added only when interface element 230 exists and is available
            // and the filter asks for it. Otherwise no TotalServicoAFaturar item exists and it
            // adds nothing to the Ingressos total.
            var configuracao = new ElementoDeInterfaceRepository().ConsultaElemento(230);
            if (configuracao != null && configuracao.Disponivel && filtro.ConsiderarServicosAFaturar)
            {
                var servicosAFaturar = new FluxoDeCaixaDTO.ItemDeFluxoDeCaixaDTO
                {
                    Key = recuperaChave(),
                    ParentKey = ingresso.Key,
                    IsCollapsed = true,
                    Descricao = "Serviços a faturar",
                    Tipo = "TotalServicoAFaturar",
                    Nivel = 2,
                    Valores = new Decimal?[fluxo.NumeroDeColunas]
                };
                fluxo.Itens.Add(servicosAFaturar);

                montaServicosAFaturar(filtro, servicosAFaturar.Key);
            }
        }

        /// <summary>
        /// Adds future inflows: ENTRADA movements not in situation "R", due after today and no
        /// later than the end of the last column, on the chosen accounts and units. Rows are
        /// ordered by account id so that each run of one account gets a single level-2 parent. A
        /// new parent is started whenever the id changes from the previous row.
        /// </summary>
        private void montaCreditosACompensar(FiltroDoFluxoDeCaixaProjetadoDTO filtro, Int32 parentKey)
        {
            var ultimasMovimentacoesPorConta = Db.GetTable<MovimentacaoFinanceiraEntity>()
                .Join(Db.ContasCorrentes,
                    movimentacao => movimentacao.IdContaCorrente,
                    contaCorrente => contaCorrente.Id,
                    (movimentacao, contaCorrente) => new { movimentacao, contaCorrente })
                .Where(h => h.movimentacao.Natureza.Equals("ENTRADA") &&
                    h.movimentacao.Situacao != "R" &&
                    h.movimentacao.DataVencimento > DateTime.Today &&
                    h.movimentacao.DataVencimento <= recuperaDataFinal() &&
                    filtro.IdsContasCorrentes.Contains(h.contaCorrente.Id) &&
                    (filtro.QualquerUnidadeDeNegocio || filtro.IdsUnidadesDeNegocio.Contains(h.contaCorrente.IdUnidadeDeNegocio.Value)))
                .OrderBy(h => h.contaCorrente.Id)
                .Select(h => new
                {
                    h.contaCorrente.Id,
                    h.contaCorrente.TipoDeConta,
                    h.contaCorrente.Numero,
                    h.contaCorrente.Nome,
                    idMovimentacao = h.movimentacao.Id,
                    h.movimentacao.Descricao,
                    h.movimentacao.DataVencimento,
                    h.movimentacao.Valor
                });

            var creditosACompensar = ultimasMovimentacoesPorConta.ToList();
            FluxoDeCaixaDTO.ItemDeFluxoDeCaixaDTO itemPaiCreditoACompensar = null;
            // Starts at 0, so the first row opens a group whenever its account id is nonzero.
            var numeroContaCorrenteAnterior = 0;
            foreach (var credito in creditosACompensar)
            {
                if (numeroContaCorrenteAnterior != credito.Id)
                {
                    itemPaiCreditoACompensar = new FluxoDeCaixaDTO.ItemDeFluxoDeCaixaDTO
                    {
                        Key = recuperaChave(),
                        ParentKey = parentKey,
                        Id = credito.Id,
                        Nivel = 2,
                        Valores = new Decimal?[fluxo.NumeroDeColunas],
                        Tipo = "CreditoACompensar",
                        Descricao = $"Créditos a compensar {credito.Nome}",
                        IsCollapsed = true
                    };
                    fluxo.Itens.Add(itemPaiCreditoACompensar);
                }

                // Each movement becomes a level-3 leaf carrying the account id in Id, which
                // calcula uses to sum it only into its own account's group.
                var lancamentoCredito = new FluxoDeCaixaDTO.ItemDeFluxoDeCaixaDTO
                {
                    Key = recuperaChave(),
                    ParentKey = itemPaiCreditoACompensar.Key,
                    Id = credito.Id,
                    Nivel = 3,
                    IdOrigem = credito.idMovimentacao,
                    Valores = new Decimal?[fluxo.NumeroDeColunas],
                    Tipo = "LancamentoCreditoACompensar",
                    Descricao = credito.Descricao,
                    IsCollapsed = false
                };
                // Places the amount in the column whose range contains the due date.
                aplicaValor(lancamentoCredito, credito.DataVencimento, credito.Valor);
                fluxo.Itens.Add(lancamentoCredito);

                numeroContaCorrenteAnterior = credito.Id;
            }
        }

        /// <summary>
        /// Adds one leaf per billable item that is in one of three pending situations, due no later
        /// than the end of the last column, and belongs to the chosen companies and units. There is
        /// no lower date bound, so items already due accumulate in column 0 through aplicaValor.
        /// </summary>
        private void montaServicosAFaturar(FiltroDoFluxoDeCaixaProjetadoDTO filtro, Int32 parentKey)
        {
            var faturaveis = Db.GetTable<FaturavelDBView>()
                .Where(faturavel =>
                    (faturavel.Situacao == "Faturamento autorizado" || faturavel.Situacao == "Aguardando autorização" || faturavel.Situacao == "Aguardando encaminhamento") &&
                        faturavel.DataDeVencimento <= recuperaDataFinal() &&
                        filtro.IdsEmpresas.Contains(faturavel.IdEmpresa) &&
                        (filtro.QualquerUnidadeDeNegocio || filtro.IdsUnidadesDeNegocio.Contains(faturavel.IdUnidadeDeNegocio)))
                .Select(faturavel => new
                {
                    faturavel.Id,
                    faturavel.Descricao,
                    NumeroDoDocumento = faturavel.NumeroDoContrato == null ? String.Empty : " CONTRATO " + faturavel.NumeroDoContrato,
                    faturavel.NomeDoSacado,
                    faturavel.DataDeVencimento,
                    faturavel.ValorTotal
                });

            var servicosAFaturar = faturaveis.ToList();
            foreach (var faturavel in servicosAFaturar)
            {
                var servicoAFaturar = new FluxoDeCaixaDTO.ItemDeFluxoDeCaixaDTO
                {
                    Key = recuperaChave(),
                    Nivel = 3,
                    IdOrigem = faturavel.Id,
                    Valores = new Decimal?[fluxo.NumeroDeColunas],
                    Descricao = $"{faturavel.Descricao.ToUpper()}{faturavel.NumeroDoDocumento} {faturavel.NomeDoSacado.ToUpper()} {faturavel.DataDeVencimento:dd/MM/yy}",
                    Tipo = "ServicoAFaturar",
                    IsCollapsed = false,
                    ParentKey = parentKey
                };
                aplicaValor(servicoAFaturar, faturavel.DataDeVencimento, faturavel.ValorTotal);
                fluxo.Itens.Add(servicoAFaturar);
            }
        }

        /// <summary>
        /// Mirrors montaIngressos for outflows. It adds the Desembolsos root, the negative balance
        /// groups and the future debits per account. Then it adds the payables header, filled by
        /// montaContasAPagar, and the purchase-order header, filled by montaOrdensDeCompra only
        /// when the filter asks for purchase orders.
        /// </summary>
        private void montaDesembolsos(FiltroDoFluxoDeCaixaProjetadoDTO filtro, IEnumerable<Saldo> saldosIniciais)
        {
            var desembolso = new FluxoDeCaixaDTO.ItemDeFluxoDeCaixaDTO
            {
                Key = recuperaChave(),
                ParentKey = 0,
                IsCollapsed = true,
                Descricao = "Desembolsos",
                Tipo = "Desembolsos",
                Nivel = 1,
                Valores = new Decimal?[fluxo.NumeroDeColunas]
            };
            fluxo.Itens.Add(desembolso);

            montaSaldosNegativos(saldosIniciais, "DINHEIRO", "SaldoNegativoDinheiro", "ContaDinheiroSaldoNegativo", "Saldos negativos em dinheiro", desembolso.Key);
            montaSaldosNegativos(saldosIniciais, "BANCO CONTA MOVIMENTO", "SaldoNegativoBanco", "ContaBancoSaldoNegativo", "Saldos negativos em bancos conta movimento", desembolso.Key);
            montaSaldosNegativos(saldosIniciais, "APLICAÇÃO", "SaldoNegativoAplicacao", "ContaAplicacaoSaldoNegativo", "Saldos negativos em aplicações financeiras", desembolso.Key);
            montaSaldosNegativos(saldosIniciais, "PASSIVO", "SaldoNegativoPassivo", "ContaPassivoSaldoNegativo", "Saldos a pagar em cartões de crédito", desembolso.Key);
            montaSaldosNegativos(saldosIniciais, "COMPENSAÇÃO", "SaldoNegativoCompensacao", "ContaCompensacaoSaldoNegativo", "Saldos negativos em contas de compensação", desembolso.Key);

            montaDebitosACompensar(filtro, desembolso.Key);

            var contasAPagar = new FluxoDeCaixaDTO.ItemDeFluxoDeCaixaDTO
            {
                Key = recuperaChave(),
                ParentKey = desembolso.Key,
                IsCollapsed = true,
                Descricao = "Contas a pagar",
                Tipo = "TotalContaAPagar",
                Nivel = 2,
                Valores = new Decimal?[fluxo.NumeroDeColunas]
            };
            fluxo.Itens.Add(contasAPagar);

            montaContasAPagar(filtro, contasAPagar.Key);

            if (filtro.ConsiderarOrdensDeCompra)
            {
                var ordensDeCompra = new FluxoDeCaixaDTO.ItemDeFluxoDeCaixaDTO
                {
                    Key = recuperaChave(),
                    ParentKey = desembolso.Key,
                    IsCollapsed = true,
                    Descricao = "Ordens de compra",
                    Tipo = "TotalOrdemDeCompra",
                    Nivel = 2,
                    Valores = new Decimal?[fluxo.NumeroDeColunas]
                };
                fluxo.Itens.Add(ordensDeCompra);

                montaOrdensDeCompra(filtro, ordensDeCompra.Key);
            }
        }

        /// <summary>
        /// Adds a level-2 group for one account type only when some account of that type has a
        /// positive balance, and under it one leaf per such account. A current balance is a
        /// position held now, so it always goes into column 0 and is never spread by date.
        /// </summary>
        private void montaSaldosPositivos(IEnumerable<Saldo> saldosIniciais, String tipoDeConta, String tipoDeParentItem, String tipoDeItem, String descricao, Int32 parentKey)
        {
            var creditos = saldosIniciais.Where(c => c.TipoDeConta == tipoDeConta && c.SaldoAtual > 0).ToList();
            if (!creditos.Any())
                return;

            var creditosParent = new FluxoDeCaixaDTO.ItemDeFluxoDeCaixaDTO
            {
                Key = recuperaChave(),
                ParentKey = parentKey,
                IsCollapsed = true,
                Descricao = descricao,
                Tipo = tipoDeParentItem,
                Nivel = 2,
                Valores = new Decimal?[fluxo.NumeroDeColunas]
            };
            fluxo.Itens.Add(creditosParent);

            foreach (var credito in creditos)
            {
                var item = new FluxoDeCaixaDTO.ItemDeFluxoDeCaixaDTO
                {
                    Key = recuperaChave(),
                    Id = credito.IdContaCorrente,
                    Nivel = 3,
                    Valores = new Decimal?[fluxo.NumeroDeColunas],
                    Descricao = credito.NomeDaContaCorrente,
                    Tipo = tipoDeItem,
                    ParentKey = creditosParent.Key
                };
                item.Valores[0] = credito.SaldoAtual;
                item.Descricao = credito.NomeDaContaCorrente;
                item.Tipo = tipoDeItem;

                fluxo.Itens.Add(item);
            }
        }

        /// <summary>
        /// Same as montaSaldosPositivos for accounts below zero. The sign is flipped so outflows
        /// show as positive amounts: a balance of -250 becomes 250 in column 0.
        /// </summary>
        private void montaSaldosNegativos(IEnumerable<Saldo> saldosIniciais, String tipoDeConta, String tipoDeParentItem, String tipoDeItem, String descricao, Int32 parentKey)
        {
            var debitos = saldosIniciais.Where(c => c.TipoDeConta == tipoDeConta && c.SaldoAtual < 0).ToList();
            if (!debitos.Any())
                return;

            var debitosParent = new FluxoDeCaixaDTO.ItemDeFluxoDeCaixaDTO
            {
                Key = recuperaChave(),
                ParentKey = parentKey,
                IsCollapsed = true,
                Descricao = descricao,
                Tipo = tipoDeParentItem,
                Nivel = 2,
                Valores = new Decimal?[fluxo.NumeroDeColunas]
            };
            fluxo.Itens.Add(debitosParent);

            foreach (var debito in debitos)
            {
                var item = new FluxoDeCaixaDTO.ItemDeFluxoDeCaixaDTO
                {
                    Key = recuperaChave(),
                    Id = debito.IdContaCorrente,
                    Nivel = 3,
                    Valores = new Decimal?[fluxo.NumeroDeColunas],
                    Descricao = debito.NomeDaContaCorrente,
                    Tipo = tipoDeItem,
                    ParentKey = debitosParent.Key
                };
                item.Valores[0] = -debito.SaldoAtual;
                item.Descricao = debito.NomeDaContaCorrente;
                item.Tipo = tipoDeItem;

                fluxo.Itens.Add(item);
            }
        }

        /// <summary>
        /// Counterpart of montaCreditosACompensar for SAIDA movements, grouped per account the same
        /// way under DebitoACompensar parents. Values stay positive because the Desembolsos total
        /// is subtracted in calcula.
        /// </summary>
        private void montaDebitosACompensar(FiltroDoFluxoDeCaixaProjetadoDTO filtro, Int32 parentKey)
        {
            var ultimasMovimentacoesPorConta = Db.GetTable<MovimentacaoFinanceiraEntity>()
                .Join(Db.ContasCorrentes,
                    movimentacao => movimentacao.IdContaCorrente,
                    contaCorrente => contaCorrente.Id,
                    (movimentacao, contaCorrente) => new { movimentacao, contaCorrente })
                .Where(h => h.movimentacao.Natureza.Equals("SAIDA") &&
                    h.movimentacao.Situacao != "R" &&
                    h.movimentacao.DataVencimento > DateTime.Today &&
                    h.movimentacao.DataVencimento <= recuperaDataFinal() &&
                    filtro.IdsContasCorrentes.Contains(h.contaCorrente.Id) &&
                    (filtro.QualquerUnidadeDeNegocio || filtro.IdsUnidadesDeNegocio.Contains(h.contaCorrente.IdUnidadeDeNegocio.Value)))
                .OrderBy(h => h.contaCorrente.Id)
                .Select(h => new
                {
                    h.contaCorrente.Id,
                    h.contaCorrente.TipoDeConta,
                    h.contaCorrente.Numero,
                    h.contaCorrente.Nome,
                    idMovimentacao = h.movimentacao.Id,
                    h.movimentacao.Descricao,
                    h.movimentacao.DataVencimento,
                    h.movimentacao.Valor
                });

            var debitosACompensar = ultimasMovimentacoesPorConta.ToList();
            FluxoDeCaixaDTO.ItemDeFluxoDeCaixaDTO itemPaiDebitoACompensar = null;
            var numeroContaCorrenteAnterior = 0;
            foreach (var debito in debitosACompensar)
            {
                if (numeroContaCorrenteAnterior != debito.Id)
                {
                    itemPaiDebitoACompensar = new FluxoDeCaixaDTO.ItemDeFluxoDeCaixaDTO
                    {
                        Key = recuperaChave(),
                        ParentKey = parentKey,
                        Id = debito.Id,
                        Nivel = 2,
                        Valores = new Decimal?[fluxo.NumeroDeColunas],
                        Tipo = "DebitoACompensar",
                        Descricao = $"Débitos a compensar {debito.Nome}",
                        IsCollapsed = true
                    };
                    fluxo.Itens.Add(itemPaiDebitoACompensar);
                }

                var lancamentoDebito = new FluxoDeCaixaDTO.ItemDeFluxoDeCaixaDTO
                {
                    Key = recuperaChave(),
                    ParentKey = itemPaiDebitoACompensar.Key,
                    Id = debito.Id,
                    Nivel = 3,
                    IdOrigem = debito.idMovimentacao,
                    Valores = new Decimal?[fluxo.NumeroDeColunas],
                    Tipo = "LancamentoDebitoACompensar",
                    Descricao = debito.Descricao,
                    IsCollapsed = false
                };
                aplicaValor(lancamentoDebito, debito.DataVencimento, debito.Valor);
                fluxo.Itens.Add(lancamentoDebito);

                numeroContaCorrenteAnterior = debito.Id;
            }
        }

        /// <summary>
        /// Adds the balance row with ParentKey -1 and IsSummary set, outside both root trees.
        /// calcula fills it last and finds it by Tipo.
        /// </summary>
        private void montaSaldo()
        {
            fluxo.Itens.Add(new FluxoDeCaixaDTO.ItemDeFluxoDeCaixaDTO
            {
                Key = recuperaChave(),
                ParentKey = -1,
                IsSummary = true,
                IsCollapsed = false,
                Descricao = "Saldo",
                Tipo = "Saldo",
                Nivel = 1,
                Valores = new Decimal?[fluxo.NumeroDeColunas]
            });
        }

        /// <summary>
        /// Rolls values up in three passes. First, each level-2 group sums, column by column, the
        /// level-3 leaves whose Tipo the switch pairs with its own. Then Ingressos and Desembolsos
        /// sum their listed group types. Last, Saldo takes their difference per column and
        /// accumulates it across columns. Totals of exactly 0 are stored as null.
        /// </summary>
        private void calcula()
        {
            var tipoParent = String.Empty;
            var nivelFilhos = fluxo.Itens.Where(i => i.Nivel == 2).ToList();
            // Leaves are indexed by Tipo. The lookup yields an empty sequence for a Tipo with no
            // leaves, so that group's sums come out 0 and are stored as null.
            var nivelNetos = fluxo.Itens.Where(i => i.Nivel == 3).ToLookup(i => i.Tipo);

            foreach (var item in nivelFilhos)
            {
                // Despite its name, tipoParent receives the Tipo of the leaves that belong to the
                // group.
                switch (item.Tipo)
                {
                    case "SaldoPositivoDinheiro":
                        tipoParent = "ContaDinheiroSaldoPositivo";
                        break;

                    case "SaldoPositivoBanco":
                        tipoParent = "ContaBancoSaldoPositivo";
                        break;

                    case "SaldoPositivoAplicacao":
                        tipoParent = "ContaAplicacaoSaldoPositivo";
                        break;

                    case "SaldoPositivoPassivo":
                        tipoParent = "ContaPassivoSaldoPositivo";
                        break;

                    case "SaldoPositivoCompensacao":
                        tipoParent = "ContaCompensacaoSaldoPositivo";
                        break;
                    case "CreditoACompensar":
                        tipoParent = "LancamentoCreditoACompensar";
                        break;

                    case "TotalContaAReceber":
                        tipoParent = "ContaAReceber";
                        break;

                    case "TotalServicoAFaturar":
                        tipoParent = "ServicoAFaturar";
                        break;

                    case "SaldoNegativoDinheiro":
                        tipoParent = "ContaDinheiroSaldoNegativo";
                        break;

                    case "SaldoNegativoBanco":
                        tipoParent = "ContaBancoSaldoNegativo";
                        break;

                    case "SaldoNegativoAplicacao":
                        tipoParent = "ContaAplicacaoSaldoNegativo";
                        break;

                    case "SaldoNegativoPassivo":
                        tipoParent = "ContaPassivoSaldoNegativo";
                        break;

                    case "SaldoNegativoCompensacao":
                        tipoParent = "ContaCompensacaoSaldoNegativo";
                        break;
                    case "DebitoACompensar":
                        tipoParent = "LancamentoDebitoACompensar";
                        break;

                    case "TotalContaAPagar":
                        tipoParent = "ContaAPagar";
                        break;

                    case "TotalOrdemDeCompra":
                        tipoParent = "OrdemDeCompra";
                        break;
                }

                // Per-account credit and debit groups share one leaf Tipo across all accounts, so
                // their leaves are filtered by the group's account Id. Other groups take every
                // leaf of the paired Tipo.
                var tiposFilhos = item.Tipo.Equals("CreditoACompensar") || item.Tipo.Equals("DebitoACompensar") ?
                    nivelNetos[tipoParent].Where(i => i.Id == item.Id).ToList() :
                    nivelNetos[tipoParent].ToList();

                for (var i = 0; i < fluxo.NumeroDeColunas; i++)
                {
                    // Summing nullable decimals skips nulls and gives 0 when every value is null,
                    // and a 0 is stored as null.
                    var valor = tiposFilhos.Sum(c => c.Valores[i]);
                    item.Valores[i] = valor == 0 ? default(Decimal?) : tiposFilhos.Sum(c => c.Valores[i]);
                }
            }

            string[] tiposFilho = null;
            // Only the Ingressos and Desembolsos roots are summed here, since Saldo is computed
            // below from them.
            var nivel1 = fluxo.Itens.Where(i => i.Nivel == 1 && i.Tipo != "Saldo").ToList();
            foreach (var item in nivel1)
            {
                for (var i = 0; i < fluxo.NumeroDeColunas; i++)
                {
                    if (item.Tipo.Equals("Ingressos"))
                        tiposFilho = new[] { "SaldoPositivoDinheiro", "SaldoPositivoBanco", "SaldoPositivoAplicacao", "SaldoPositivoPassivo", "SaldoPositivoCompensacao", "CreditoACompensar", "TotalContaAReceber", "TotalServicoAFaturar" };
                    else if (item.Tipo.Equals("Desembolsos"))
                        tiposFilho = new[] { "SaldoNegativoDinheiro", "SaldoNegativoBanco", "SaldoNegativoAplicacao", "SaldoNegativoPassivo", "SaldoNegativoCompensacao", "DebitoACompensar", "TotalContaAPagar", "TotalOrdemDeCompra" };

                    // Sums every item whose Tipo is in the chosen list. These lists hold only
                    // group types, so leaves are not counted a second time.
                    var valor = fluxo.Itens.Where(c => tiposFilho.Contains(c.Tipo) && c.Valores[i].HasValue).Sum(c => c.Valores[i]);
                    item.Valores[i] = valor == 0 ? default(Decimal?) : valor;
                }
            }

            // First throws if no item has the given Tipo, so montaSaldo, montaIngressos and
            // montaDesembolsos must all have run.
            var saldo = fluxo.Itens.First(c => c.Tipo.Equals("Saldo"));
            for (var i = 0; i < fluxo.NumeroDeColunas; i++)
            {
                var totalIngresso = fluxo.Itens.First(c => c.Tipo.Equals("Ingressos")).Valores[i];
                var totalDesembolso = fluxo.Itens.First(c => c.Tipo.Equals("Desembolsos")).Valores[i];

                // A missing total counts as 0, so a column with only 100 of inflows gives 100.
                saldo.Valores[i] = totalIngresso.GetValueOrDefault() - totalDesembolso.GetValueOrDefault();

                //Acumulando o saldo das colunas
                if (i > 0)
                {
                    // With inflows of 100 and 50 and outflows of 30 and 80 over two columns, the
                    // differences are 70 and -30 and the stored balances 70 and 40.
                    saldo.Valores[i] += saldo.Valores[i - 1].GetValueOrDefault();
                }

                // A running balance of exactly 0 is stored as null, and the next column reads it
                // back as 0.
                if (saldo.Valores[i] == 0)
                    saldo.Valores[i] = default(Decimal?);
            }
        }

        /// <summary>
        /// End of the projection horizon: the last column's DataFinal, or its DataInicial for daily
        /// columns, which have no end date. Last needs at least one column to exist.
        /// </summary>
        private DateTime recuperaDataFinal()
        {
            var ultimaColuna = fluxo.Colunas.Last();
            return ultimaColuna.DataFinal.HasValue ? ultimaColuna.DataFinal.Value : ultimaColuna.DataInicial;
        }

        /// <summary>
        /// Adds an amount to the item's column for a date. Dates up to today go to column 0, so
        /// overdue amounts show as due now. Later dates are matched against each column except the
        /// last, by range or, for daily columns, by exact day. When none matches, the loop ends on
        /// the last column, which therefore also takes any later date. A resulting 0, such as -50
        /// added to 50, is stored as null.
        /// </summary>
        private void aplicaValor(FluxoDeCaixaDTO.ItemDeFluxoDeCaixaDTO item, DateTime data, Decimal valor)
        {
            Int32 indice;
            if (data <= DateTime.Now.Date)
            {
                item.Valores[0] = item.Valores[0].GetValueOrDefault() + valor;
                if (item.Valores[0] == 0)
                    item.Valores[0] = default(Decimal?);

                return;
            }

            for (indice = 0; indice < fluxo.Colunas.Count - 1; indice++)
            {
                var coluna = fluxo.Colunas[indice];

                if (coluna.DataFinal.HasValue)
                {
                    if (data >= coluna.DataInicial && data <= coluna.DataFinal.Value)
                    {
                        break;
                    }
                }
                else if (data == coluna.DataInicial)
                {
                    break;
                }
            }

            item.Valores[indice] = item.Valores[indice].GetValueOrDefault() + valor;
            if (item.Valores[indice] == 0)
                item.Valores[indice] = default(Decimal?);
        }

        /// <summary>
        /// Hands out the next unique key for this instance: 1, 2, 3 and so on.
        /// </summary>
        private Int32 recuperaChave()
        {
            currentKey++;
            return currentKey;
        }
    }
}
