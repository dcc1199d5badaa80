/*
 * Builds a crop result report for one culture with one column per plot (talhão): it loads
 * production and area, revenues, revenue deductions and cost movements, optionally converts them
 * to another currency, and spreads them over the plots. Consulta runs a fixed pipeline, and each
 * step reads what earlier steps left in the shared relatorio, preferencias and filtro fields.
 * Plots define the columns and the account tree defines the rows. Revenues are allocated before
 * deductions because deductions are split by the revenue already written, and costs are written
 * per lavoura. calcula then fills subtotals, row summaries and the derived result groups. After
 * that, all-zero rows are dropped and the remaining rows are sorted, with every cell following the
 * chosen metric: total value, value per area unit or value per unit produced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Domain.ContabilidadeGerencial;
using Domain.ControleAgricola;
using DataAccess.Context;
using DataAccess.Repository;
using Domain.Financeiro;
using Infra.Service;
using Infra.TypeExtension;

namespace DataAccess.Reader
{
    public partial class ResultadoPorTalhaoReader : BasicReader
    {
        /// <summary>
        /// Shared data access used for cultures, agricultural years and currency quotes; the
        /// currency pool created in converteValoresParaOutraMoeda lives here and is read by the
        /// later quote lookups.
        /// </summary>
        private readonly Repositorio repositorio = new Repositorio();

        /// <summary>
        /// The report being built. Consulta fills this object in place and returns it, so a reader
        /// instance needs to start with empty Talhoes and Grupos for the columns and groups to line
        /// up with one query.
        /// </summary>
        private readonly ResultadoPorTalhaoDTO relatorio = new ResultadoPorTalhaoDTO
        {
            Talhoes = new List<ResultadoPorTalhaoDTO.Talhao>(),
            Grupos = new List<ResultadoPorTalhaoDTO.Item>()
        };

        /// <summary>
        /// Set at the start of Consulta and read by almost every helper (metric, ordering,
        /// estimated versus effective production, apuração criterion), so helpers must only run
        /// after Consulta has assigned it.
        /// </summary>
        private PreferenciasDeResultadoPorTalhaoDTO preferencias;
        private FiltroDeResultadoPorTalhaoDTO filtro;

        /// <summary>
        /// Highest account degree (Grau), taken as the level of analytic accounts; its synthetic
        /// parents sit one degree below. Each read runs a new repository query.
        /// </summary>
        private int MaiorGrau
        {
            get { return new ContaContabilRepository().ConsultaMaiorGrau(); }
        }

        /// <summary>
        /// Runs the whole pipeline and returns the filled relatorio. The step order matters: column
        /// count comes from the plots, deductions depend on revenue cells, and removal and sorting
        /// depend on the values and summaries from calcula.
        /// </summary>
        public ResultadoPorTalhaoDTO Consulta(PreferenciasDeResultadoPorTalhaoDTO preferencias, FiltroDeResultadoPorTalhaoDTO filtro)
        {
            this.preferencias = preferencias;
            this.filtro = filtro;

            // Recupera a cultura
            var cultura = repositorio.Culturas.Consulta(filtro.IdCultura);

            // Recupera o que será usado ao longo de toda a consulta, e coloca em memória onde for útil
            var producaoEArea = recuperaProducaoEArea().ToList();
            // Groups all production rows by business unit, before any plot filter, so revenue
            // allocation can compare one plot against its whole unit.
            var producaoEAreaPorUnidadeDeNegocio = producaoEArea.ToLookup(p => p.IdUnidadeDeNegocio);
            var contasAnaliticas = recuperaContasAnaliticas();
            var contasSinteticas = recuperaContasSinteticas();
            var receitas = recuperaReceitas(cultura);
            var deducoesDasReceitas = recuperaDeducoesDasReceitas(cultura);
            var custos = recuperaCustos();

            // Values are converted only when the selected currency id is greater than 1; otherwise
            // they stay as loaded. Conversion must happen before consolidation so the sums are
            // already in the target currency.
            if (preferencias.IdMoeda > 1)
                converteValoresParaOutraMoeda(receitas, deducoesDasReceitas, custos);

            // Consolida o que está em memória para facilitar os cálculos
            var receitasPorUnidadeDeNegocio = consolidaReceitasPorUnidadeDeNegocio(receitas);
            // This result is a deferred LINQ query, enumerated later in carregaCustos; by then the
            // cost values have already been converted.
            var custosPorLavouraEContaContabil = consolidaCustosPorLavouraEContaContabil(custos);
            var deducoesPorContaContabilEUnidadeDeNegocio = consolidaDeducoesPorContaContabilEUnidadeDeNegocio(deducoesDasReceitas);

            // Cria a estrutura vazia do relatório
            carregaTalhoes(producaoEArea);
            // Must run after carregaTalhoes, because each row's Valores array is sized by the
            // number of plots loaded there.
            carregaContas(contasAnaliticas, contasSinteticas);

            // Carrega as despesas e receitas
            carregaReceitas(receitasPorUnidadeDeNegocio, producaoEAreaPorUnidadeDeNegocio, cultura);
            // Must run after carregaReceitas, since the deduction split reads the revenue cells
            // that step wrote.
            carregaDeducoesDasReceitas(deducoesPorContaContabilEUnidadeDeNegocio, receitasPorUnidadeDeNegocio);
            carregaCustos(custosPorLavouraEContaContabil);

            // Atualiza os sumarios e os subtotais
            calcula();

            // Remove contas sem movimentações
            removeContasSemMovimentacao();

            // Rordena o relatório de acordo com o critério
            ordena(preferencias.Ordem);

            return relatorio;
        }

        /// <summary>
        /// Synthetic accounts are the parents of the analytic accounts, one degree below MaiorGrau;
        /// carregaContas uses them as the grau-1 rows.
        /// </summary>
        private IEnumerable<ContaContabilBO> recuperaContasSinteticas()
        {
            var consulta = new ContaContabilRepository().ListaContas().AsQueryable();

            consulta = consulta.Where(c => c.Grau == MaiorGrau - 1);

            return consulta.AsEnumerable();
        }

        /// <summary>
        /// Analytic accounts become the grau-2 rows of the report; only those in the four groups
        /// below can reach the report.
        /// </summary>
        private IEnumerable<ContaContabilBO> recuperaContasAnaliticas()
        {
            var consulta = new ContaContabilRepository().ListaContas().AsQueryable();

            // Só as contas analíticas
            consulta = consulta.Where(c => c.Grau == MaiorGrau);

            // Só as contas do orçamento agrícola ou da receita
            consulta = consulta.Where(c => c.GrupoDeOrcamentoAgricola == "CUSTOS VARIAVEIS" ||
                                           c.GrupoDeOrcamentoAgricola == "CUSTOS FIXOS" ||
                                           c.GrupoDoDRE == "RECEITA BRUTA" ||
                                           c.GrupoDoDRE == "DEDUÇÕES DA RECEITA BRUTA");

            // With "Apenas custos", the budget-group filter above still applies, so a cost account
            // must both be in a cost budget group and have DRE group "CUSTOS"; revenue and
            // deduction accounts pass either way.
            if (preferencias.CriterioDeApuracao == "Apenas custos")
            {
                consulta = consulta.Where(c => c.GrupoDoDRE == "CUSTOS" ||
                                               c.GrupoDoDRE == "RECEITA BRUTA" ||
                                               c.GrupoDoDRE == "DEDUÇÕES DA RECEITA BRUTA");
            }

            return consulta.AsEnumerable();
        }
        
        /// <summary>
        /// Divides every revenue, deduction and cost value in place by the purchase quote of its
        /// reference date, rounded to 2 places. For example, 5000 with a quote of 5 becomes
        /// 1000.00. The objects are mutated, so the callers' collections carry the converted values
        /// afterwards.
        /// </summary>
        private void converteValoresParaOutraMoeda(IEnumerable<Receita> receitas, IEnumerable<DeducaoDaReceita> deducoes, IEnumerable<Movimento> custos)
        {
            var ano = repositorio.AnosAgricolas.ConsultaAno(filtro.IdAnoAgricola);

            var minDataDeReceita = receitas.Any() ? receitas.Min(r => r.DataDeReferencia) : (DateTime?)null;
            var maxDataDeReceita = receitas.Any() ? receitas.Max(r => r.DataDeReferencia) : (DateTime?)null;
            var minDataDeCusto = custos.Any() ? custos.Min(r => r.DataDeReferencia) : (DateTime?)null;
            var maxDataDeCusto = custos.Any() ? custos.Max(r => r.DataDeReferencia) : (DateTime?)null;

            // The pool range covers the earliest to latest revenue and cost dates; when the
            // combined result is null the agricultural year bounds are used instead.
            var minData = MyDate.Min(minDataDeReceita, minDataDeCusto) ?? ano.DataInicial;
            var maxData = MyDate.Max(maxDataDeReceita, maxDataDeCusto) ?? ano.DataFinal;

            // The pool starts 30 days before the earliest date so the 30-day look-back used in
            // each lookup below finds quotes inside the pool.
            repositorio.ValoresDeMoedas.CriaPool(preferencias.IdMoeda, minData.AddDays(-30), maxData);

            foreach (var receita in receitas)
            {
                // Looks up the quote for the date or up to 30 days before it; when none is found
                // or the quote is zero or negative, the whole report fails with an exception.
                var valorDaMoeda = repositorio.ValoresDeMoedas.ConsultaValorUsandoPool(receita.DataDeReferencia, 30);

                if (valorDaMoeda == null)
                    throw new Exception(string.Format("Não foi encontrada uma cotação da moeda para o dia {0:dd/MM/yyyy} ou para os 30 dias anteriores!", receita.DataDeReferencia));

                if (valorDaMoeda.ValorCompra <= 0)
                    throw new Exception(string.Format("A cotação da moeda no dia {0:dd/MM/yyyy} é inválida!", receita.DataDeReferencia));

                // A zero value stays zero without dividing; the quote has already been checked to
                // be positive above.
                if (receita.Valor != 0 && valorDaMoeda.ValorCompra != 0)
                {
                    receita.Valor = Math.Round(receita.Valor / valorDaMoeda.ValorCompra, 2);
                }
            }

            foreach (var deducao in deducoes)
            {
                var valorDaMoeda = repositorio.ValoresDeMoedas.ConsultaValorUsandoPool(deducao.DataDeReferencia, 30);

                if (valorDaMoeda == null)
                    throw new Exception(string.Format("Não foi encontrada uma cotação da moeda para o dia {0:dd/MM/yyyy} ou para os 30 dias anteriores!", deducao.DataDeReferencia));

                if (valorDaMoeda.ValorCompra <= 0)
                    throw new Exception(string.Format("A cotação da moeda no dia {0:dd/MM/yyyy} é inválida!", deducao.DataDeReferencia));

                if (deducao.Valor != 0 && valorDaMoeda.ValorCompra != 0)
                {
                    deducao.Valor = Math.Round(deducao.Valor / valorDaMoeda.ValorCompra, 2);
                }
            }

            foreach (var custo in custos)
            {
                var valorDaMoeda = repositorio.ValoresDeMoedas.ConsultaValorUsandoPool(custo.DataDeReferencia, 30);

                if (valorDaMoeda == null)
                    throw new Exception(string.Format("Não foi encontrada uma cotação da moeda para o dia {0:dd/MM/yyyy} ou para os 30 dias anteriores!", custo.DataDeReferencia));

                if (valorDaMoeda.ValorCompra <= 0)
                    throw new Exception(string.Format("A cotação da moeda no dia {0:dd/MM/yyyy} é inválida!", custo.DataDeReferencia));

                if (custo.Valor != 0 && valorDaMoeda.ValorCompra != 0)
                {
                    custo.Valor = Math.Round(custo.Valor / valorDaMoeda.ValorCompra, 2);
                }
            }
        }

        /// <summary>
        /// Creates one report column per production row that matches the culture and the optional
        /// farm and plot filters. Columns are ordered by IdLavoura, and Sequencia (0, 1, 2, …) is
        /// the index into every Valores array.
        /// </summary>
        private void carregaTalhoes(IEnumerable<ProducaoEArea> producaoEArea)
        {
            int i = 0;

            // Lista de todos os talhões com produção, respeitando os filtros de cultura, fazenda e talhão
            var talhoes = producaoEArea.Where(p => p.IdCultura == filtro.IdCultura &&
                                                   (!filtro.IsFiltrarFazendas || filtro.IdsFazendas.Contains(p.IdFazenda)) &&
                                                   (!filtro.IsFiltrarTalhoes || filtro.IdsTalhoes.Contains(p.IdTalhao)))
                                                   .OrderBy(p => p.IdLavoura)
                                                   .ToList();

            // Each production row becomes its own column, so two rows with the same IdLavoura
            // would give two columns; later ToDictionary calls keyed by IdLavoura would then
            // throw.
            foreach (var talhao in talhoes)
            {
                var novo = new ResultadoPorTalhaoDTO.Talhao
                {
                    Sequencia = i++,
                    IdLavoura = talhao.IdLavoura,
                    IdCentroDeCusto = talhao.IdCentroDeCusto,
                    IdUnidadeDeNegocio = talhao.IdUnidadeDeNegocio,
                    CodigoDoTalhao = talhao.CodigoDoTalhao,
                    NomeDoTalhao = talhao.NomeDoTalhao,
                    NomeDaVariedade = talhao.NomeDaVariedade,
                    Safra = talhao.Safra,
                    Area = talhao.Area,
                    ProducaoEstimada = talhao.ProducaoEstimada,
                    ProducaoEfetiva = talhao.ProducaoEfetiva
                };

                relatorio.Talhoes.Add(novo);
            }
        }

        /// <summary>
        /// Builds the row tree: eight fixed grau-0 groups, grau-1 synthetic accounts under them,
        /// and grau-2 analytic accounts under those, all with zeroed Valores of one cell per plot.
        /// </summary>
        private void carregaContas(IEnumerable<ContaContabilBO> contasAnaliticas, IEnumerable<ContaContabilBO> contasSinteticas)
        {
            // Only the first two and the two cost groups receive accounts; RECEITA LÍQUIDA, CUSTO
            // TOTAL, MARGEM DE CONTRIBUIÇÃO and RESULTADO stay without children and are computed
            // in calcula.
            var grupos = new[]
            {
                "RECEITA BRUTA",
                "DEDUÇÕES DA RECEITA BRUTA",
                "RECEITA LÍQUIDA",
                "CUSTOS VARIAVEIS",
                "CUSTOS FIXOS",
                "CUSTO TOTAL",
                "MARGEM DE CONTRIBUIÇÃO",
                "RESULTADO",
            };

            // Revenue and deduction accounts are grouped by their DRE group, and every other
            // account by its agricultural budget group, so each lookup key matches one of the
            // group names above.
            var contasAnaliticasPorGrupo = contasAnaliticas.ToLookup(c =>
                c.GrupoDoDRE == "RECEITA BRUTA" ||
                c.GrupoDoDRE == "DEDUÇÕES DA RECEITA BRUTA"
                    ? c.GrupoDoDRE
                    : c.GrupoDeOrcamentoAgricola);

            // ToDictionary throws if two synthetic accounts share an Id.
            var contasSinteticasParaConsultas = contasSinteticas.ToDictionary(c => c.Id);

            int colunas = relatorio.Talhoes.Count;

            foreach (var nomeDoGrupo in grupos)
            {
                var grupo = new ResultadoPorTalhaoDTO.Item
                {
                    Grau = 0,
                    NomeConta = nomeDoGrupo,
                    Valores = new decimal[colunas],
                    Itens = new List<ResultadoPorTalhaoDTO.Item>()
                };

                relatorio.Grupos.Add(grupo);

                // A group with no accounts still stays in Grupos with zero values, which calcula
                // relies on when it looks groups up by name.
                if (!contasAnaliticasPorGrupo.Contains(nomeDoGrupo))
                {
                    continue; // Se um grupo foi criado e não tem contas, não precisa montar itens
                }

                // IdContaMae.Value throws for an analytic account without a parent, so every
                // analytic account here is expected to have one.
                var contasPorContaMae = contasAnaliticasPorGrupo[nomeDoGrupo].ToLookup(c => c.IdContaMae.Value);

                foreach (var idContaMae in contasPorContaMae)
                {
                    // Analytic accounts whose parent is not among the synthetic accounts one
                    // degree up are left out of the report.
                    if (!contasSinteticasParaConsultas.ContainsKey(idContaMae.Key)) continue;

                    var contaSintetica = contasSinteticasParaConsultas[idContaMae.Key];

                    var item1 = new ResultadoPorTalhaoDTO.Item
                    {
                        Grau = 1,
                        NomeConta = contaSintetica.Nome,
                        Valores = new decimal[colunas],
                        Itens = new List<ResultadoPorTalhaoDTO.Item>()
                    };

                    grupo.Itens.Add(item1);

                    foreach (var conta in idContaMae)
                    {
                        var item2 = new ResultadoPorTalhaoDTO.Item
                        {
                            Grau = 2,
                            IdConta = conta.Id,
                            CodigoReduzido = conta.CodigoReduzido,
                            Natureza = conta.Natureza,
                            NomeConta = conta.Nome,
                            GrupoDeOrcamentoAgricola = grupo.NomeConta, // Diferente da conta sintética!
                            Valores = new decimal[colunas]
                        };

                        item1.Itens.Add(item2);
                    }
                }
            }
        }

        /// <summary>
        /// Sums revenue values per business unit regardless of Natureza; units without revenue get
        /// no key, which carregaReceitas checks.
        /// </summary>
        private Dictionary<int, ReceitaDeUnidadeDeNegocio> consolidaReceitasPorUnidadeDeNegocio(IEnumerable<Receita> receitas)
        {
            var receitaPorUnidade = receitas.GroupBy(r => r.IdUnidadeDeNegocio)
                .Select(grupo => new ReceitaDeUnidadeDeNegocio
                {
                    IdUnidadeDeNegocio = grupo.Key,
                    Valor = grupo.Sum(r => r.Valor)
                });

            return receitaPorUnidade.ToDictionary(r => r.IdUnidadeDeNegocio);
        }

        /// <summary>
        /// Yields one entry per account and lavoura pair, with debits and credits summed apart.
        /// Values with any other Natureza are counted in neither total.
        /// </summary>
        private IEnumerable<MovimentoDeLavouraEContaContabil> consolidaCustosPorLavouraEContaContabil(IEnumerable<Movimento> custos)
        {
            var custosLancadosPorId = custos.GroupBy(c => new
                {
                    c.IdConta,
                    c.IdLavoura
                })
                .Select(grupo => new MovimentoDeLavouraEContaContabil
                {
                    IdConta = grupo.Key.IdConta,
                    IdLavoura = grupo.Key.IdLavoura,
                    TotalDeDebitos = grupo.Sum(p => p.Natureza == "DEBITO" ? p.Valor : 0),
                    TotalDeCreditos = grupo.Sum(p => p.Natureza == "CREDITO" ? p.Valor : 0)
                });

            return custosLancadosPorId.AsEnumerable();
        }

        /// <summary>
        /// Nets deductions per account and business unit: DEBITO adds and anything else subtracts,
        /// so a debit of 100 and a credit of 30 give 70.
        /// </summary>
        private IEnumerable<DeducaoDaReceitaDeUnidadeDeNegocio> consolidaDeducoesPorContaContabilEUnidadeDeNegocio(IEnumerable<DeducaoDaReceita> deducoesDaReceitas)
        {
            var deducoesLancadasPorId = deducoesDaReceitas.GroupBy(d => new
                {
                    d.IdConta,
                    d.IdUnidadeDeNegocio,
                })
                .Select(grupo => new DeducaoDaReceitaDeUnidadeDeNegocio
                {
                    IdConta = grupo.Key.IdConta,
                    IdUnidadeDeNegocio = grupo.Key.IdUnidadeDeNegocio,
                    Valor = grupo.Sum(p => p.Natureza == "DEBITO" ? p.Valor : -p.Valor)
                });

            return deducoesLancadasPorId.AsEnumerable();
        }

        /// <summary>
        /// Writes revenue only into the row of the culture's revenue account. Each plot receives
        /// the business unit's revenue in proportion to its share of the culture's production in
        /// that unit, then scaled by the metric.
        /// </summary>
        private void carregaReceitas(Dictionary<int, ReceitaDeUnidadeDeNegocio> receitasPorUnidadeDeNegocio, ILookup<int, ProducaoEArea> producaoEArea, CulturaBO cultura)
        {
            foreach (var itemAlimentado in relatorio.ItensGrau2)
            {
                // Se não for uma conta de receita, não tem nada para o item atual do relatório (continue)
                if (itemAlimentado.IdConta != cultura.IdContaDeReceita) continue;

                foreach (var talhao in relatorio.Talhoes)
                {
                    // Preencher a despesa para o talhão corrente (continue!)
                    if (!receitasPorUnidadeDeNegocio.ContainsKey(talhao.IdUnidadeDeNegocio)) continue; // Talhão não está em nenhuma receita

                    var receitaDoTalhao = receitasPorUnidadeDeNegocio[talhao.IdUnidadeDeNegocio];

                    // Every item that reaches this line has passed the check above, so this is
                    // true here and the production-based split below applies.
                    var ehCulturaPrincipal = itemAlimentado.IdConta == cultura.IdContaDeReceita;

                    // A produção só da cultura que o relatório está focado
                    var producaoDaCultura = ehCulturaPrincipal
                        ? producaoEArea[talhao.IdUnidadeDeNegocio].Where(p => p.IdCultura == cultura.Id)
                        : producaoEArea[talhao.IdUnidadeDeNegocio];

                    // A área só da cultura que o relatório está focado
                    decimal areaCultivada = producaoDaCultura
                        .Where(p => p.ProducaoEfetiva > 0)
                        .Sum(p => p.Area);

                    decimal producaoCultivada = preferencias.IsProducaoEstimada
                        ? producaoDaCultura.Sum(p => p.ProducaoEstimada)
                        : producaoDaCultura.Sum(p => p.ProducaoEfetiva);

                    // ProdutividadeEfetiva comes from the report's Talhao type; a zero there, or
                    // no culture production or area in the unit, leaves the cell at 0.
                    if (talhao.ProdutividadeEfetiva == 0 || producaoCultivada == 0 || areaCultivada == 0)
                        continue; // Não houve uma produção válida na lavoura atual

                    var producaoDaLavoura = preferencias.IsProducaoEstimada ? talhao.ProducaoEstimada : talhao.ProducaoEfetiva;
                    // Example: unit revenue 10000, this plot's production 300 and culture
                    // production 1000 in the unit give a ratio of 0.3, so 3000.00 is allocated.
                    var rateioDaDespesa = ehCulturaPrincipal
                        ? producaoDaLavoura / producaoCultivada
                        : talhao.Area / areaCultivada;

                    var receitaSobreAHistorica = decimal.Round(receitaDoTalhao.Valor * rateioDaDespesa, 2);

                    try
                    {
                        // Recupera ou a lavoura ou os precisos custos informados pelo o usuário para calcular a métrica
                        var productionInTalhao = preferencias.IsProducaoEstimada ? talhao.ProducaoEstimada : talhao.ProducaoEfetiva;
                        switch (preferencias.Metrica)
                        {
                            case "Valor total":
                                itemAlimentado.Valores[talhao.Sequencia] = receitaSobreAHistorica;
                                break;

                            case "Valor por unidade de área":
                                // A zero area or production makes this division throw; the catch
                                // below then writes 0 for that column.
                                itemAlimentado.Valores[talhao.Sequencia] = decimal.Round(receitaSobreAHistorica / talhao.Area, 2);
                                break;

                            case "Valor por unidade produzida":
                                itemAlimentado.Valores[talhao.Sequencia] = decimal.Round(receitaSobreAHistorica / productionInTalhao, 2);
                                break;

                            default:
                                itemAlimentado.Valores[talhao.Sequencia] = 0;
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        itemAlimentado.Valores[talhao.Sequencia] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Splits each deduction of a business unit over its plots by the plot's share of the
        /// unit's revenue, then applies the metric. A unit with no revenue gives a ratio of 0, so
        /// nothing is allocated there.
        /// </summary>
        private void carregaDeducoesDasReceitas(IEnumerable<DeducaoDaReceitaDeUnidadeDeNegocio> deducoes, IDictionary<int, ReceitaDeUnidadeDeNegocio> receitasPorUnidadeDeNegocio)
        {
            var deducoesPorContaPorUnidade = deducoes.ToLookup(m => m.IdConta);

            // Reads the revenue cells already written by carregaReceitas, which is why that step
            // has to run first.
            var receitasPorLavoura = recuperaReceitaDeLavoura();

            foreach (var itemAlimentado in relatorio.ItensGrau2)
            {
                if (!deducoesPorContaPorUnidade.Contains(itemAlimentado.IdConta)) continue; // Alocar somente para contas em que houve lançamentos de despesa

                var dicionario = deducoesPorContaPorUnidade[itemAlimentado.IdConta].ToDictionary(m => m.IdUnidadeDeNegocio);

                foreach (var talhao in relatorio.Talhoes)
                {
                    if (!dicionario.ContainsKey(talhao.IdUnidadeDeNegocio)) continue; // Preencher a despesa para o talhão corrente

                    var deducao = dicionario[talhao.IdUnidadeDeNegocio];

                    var receitaDaUnidade = receitasPorUnidadeDeNegocio.ContainsKey(talhao.IdUnidadeDeNegocio) ? receitasPorUnidadeDeNegocio[talhao.IdUnidadeDeNegocio].Valor : 0;
                    var receitaDaLavoura = receitasPorLavoura.ContainsKey(talhao.IdLavoura) ? receitasPorLavoura[talhao.IdLavoura].Valor : 0;

                    // Example: plot revenue 1000 and unit revenue 4000 give 0.25, so a unit
                    // deduction of 400 becomes 100.00 for this plot.
                    decimal rateioDoCusto = receitaDaUnidade == 0 ? 0 : receitaDaLavoura / receitaDaUnidade;

                    decimal deducaoSobreAReceitaDaLavoura = decimal.Round(deducao.Valor * rateioDoCusto, 2);

                    try
                    {
                        // Recupera ou a lavoura ou os precisos custos informados pelo o usuário para calcular a métrica
                        var productionInTalhao = preferencias.IsProducaoEstimada ? talhao.ProducaoEstimada : talhao.ProducaoEfetiva;
                        switch (preferencias.Metrica)
                        {
                            case "Valor total":
                                itemAlimentado.Valores[talhao.Sequencia] = deducaoSobreAReceitaDaLavoura;
                                break;

                            case "Valor por unidade de área":
                                itemAlimentado.Valores[talhao.Sequencia] = decimal.Round(deducaoSobreAReceitaDaLavoura / talhao.Area, 2);
                                break;

                            case "Valor por unidade produzida":
                                itemAlimentado.Valores[talhao.Sequencia] = decimal.Round(deducaoSobreAReceitaDaLavoura / productionInTalhao, 2);
                                break;

                            default:
                                itemAlimentado.Valores[talhao.Sequencia] = 0;
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        itemAlimentado.Valores[talhao.Sequencia] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds each lavoura's total revenue from the report's revenue cells. Cells hold
        /// metric-scaled values, so they are multiplied back by area or production; for example, 50
        /// per hectare on 20 hectares gives 1000. ToDictionary throws if two plots share an
        /// IdLavoura.
        /// </summary>
        private Dictionary<int, ReceitaDeLavoura> recuperaReceitaDeLavoura()
        {
            var alocacoesDeReceitas = new List<ReceitaDeLavoura>();

            // Itens que compõe a receita destinada à lavoura. Um for para cada talhão.
            var itensDasReceitas = relatorio.ItensGrau2.Where(i => i.GrupoDeOrcamentoAgricola == "RECEITA BRUTA").ToList();

            foreach (var talhao in relatorio.Talhoes)
            {
                var producaoDoTalhao = preferencias.IsProducaoEstimada ? talhao.ProducaoEstimada : talhao.ProducaoEfetiva;
                var fatorDaMetrica = preferencias.Metrica == "Valor por unidade de área"
                    ? talhao.Area
                    : preferencias.Metrica == "Valor por unidade produzida" ? producaoDoTalhao : 1;

                var receita = new ReceitaDeLavoura
                {
                    IdLavoura = talhao.IdLavoura,
                    Valor = itensDasReceitas.Sum(i => i.Valores[talhao.Sequencia]) * fatorDaMetrica
                };

                alocacoesDeReceitas.Add(receita);
            }

            var receitasPorLavoura = alocacoesDeReceitas.ToDictionary(r => r.IdLavoura);
            return receitasPorLavoura;
        }

        /// <summary>
        /// Writes each cost total into the row of its account and the column of its lavoura. The
        /// loop walks the report rows, so movements on accounts without a row are ignored, and
        /// movements on lavouras with no column are skipped below.
        /// </summary>
        private void carregaCustos(IEnumerable<MovimentoDeLavouraEContaContabil> custos)
        {
            // Contas com movimentos
            var movimentosPorConta = custos.ToLookup(m => m.IdConta);

            // Mapa de talhoes
            // Relacionando as lavouras e os talhões, capturamos o sequencial (coluna no relatório)
            // de cada (ou muitas) lavoura. Isto é sempre o sequencial do talhão, pois as lavouras
            // vivem em função dos talhões.
            var talhoesPorLavoura = relatorio.Talhoes.ToDictionary(t => t.IdLavoura);

            // O foreach parte sempre dos itens do relatório, nunca dos items dos custos!
            foreach (var grupos in relatorio.Grupos)
            foreach (var item1 in grupos.Itens)
            foreach (var item2 in item1.Itens)
            {
                if (!movimentosPorConta.Contains(item2.IdConta)) continue; // Alocar somente para contas em que houve lançamentos

                var movimentos = movimentosPorConta[item2.IdConta].ToList();

                foreach (var custos2 in movimentos)
                {
                    if (!talhoesPorLavoura.ContainsKey(custos2.IdLavoura)) continue; // Talhão do movimento está excluído pelo filtro de talhão

                    var talhao = talhoesPorLavoura[custos2.IdLavoura];

                    // Swaps? Dependendo do tipo da conta invertemos os sinais!
                    var valorDebito = custos2.TotalDeDebitos;
                    var valorCredito = custos2.TotalDeCreditos;

                    // Inverte se for devedor
                    if (item2.Natureza == "DEVEDORA")
                    {
                        // For DEVEDORA accounts both sides are negated, so the value below becomes
                        // debits minus credits. For example, debit 500 and credit 100 give 400,
                        // while other accounts give credits minus debits.
                        valorDebito = -valorDebito;
                        valorCredito = -valorCredito;
                    }

                    try
                    {
                        // Recupera ou a lavoura ou os precisos custos informados pelo o usuário para calcular a métrica
                        var productionInTalhao = preferencias.IsProducaoEstimada ? talhao.ProducaoEstimada : talhao.ProducaoEfetiva;
                        var valorDoMovimento = valorCredito - valorDebito;

                        switch (preferencias.Metrica)
                        {
                            case "Valor total":
                                // Plain assignment is enough because the costs were grouped by
                                // account and lavoura, so each cell receives at most one movement.
                                item2.Valores[talhao.Sequencia] = valorDoMovimento;
                                break;

                            case "Valor por unidade de área":
                                item2.Valores[talhao.Sequencia] = decimal.Round(valorDoMovimento / talhao.Area, 2);
                                break;

                            case "Valor por unidade produzida":
                                item2.Valores[talhao.Sequencia] = decimal.Round(valorDoMovimento / productionInTalhao, 2);
                                break;

                            default:
                                item2.Valores[talhao.Sequencia] = 0;
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        item2.Valores[talhao.Sequencia] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Computes row summaries for grau-2 rows, rolls values and summaries up to grau 1 and grau
        /// 0, then derives the computed groups column by column. With no plots it returns before
        /// any summary is set.
        /// </summary>
        private void calcula()
        {
            if (!relatorio.Talhoes.Any()) return;

            var areas = relatorio.Talhoes.Select(t => t.Area).ToArray();
            var producaoEstimada = relatorio.Talhoes.Select(t => t.ProducaoEstimada).ToArray();
            var producaoEfetiva = relatorio.Talhoes.Select(t => t.ProducaoEfetiva).ToArray();

            var totalDeArea = areas.Sum();
            var totalDeProducaoEstimada = producaoEstimada.Sum();
            var totalDeProducaoEfetiva = producaoEfetiva.Sum();

            foreach (var grupo in relatorio.Grupos)
            foreach (var item in grupo.Itens)
            {
                foreach (var item2 in item.Itens)
                {
                    switch (preferencias.Metrica)
                    {
                        case "Valor total":
                            item2.Sumario = item2.Valores.Sum();
                            break;

                        case "Valor por unidade de área":
                            // Area-weighted average: the SumProduct of the cells and areas divided
                            // by total area. For example, 10 and 20 per hectare on 1 and 3
                            // hectares give 70 / 4 = 17.5. A total of zero gives 0.
                            item2.Sumario = totalDeArea == 0 ? 0 : CollectionHelper.SumProduct(item2.Valores, areas) / totalDeArea;
                            break;

                        case "Valor por unidade produzida":
                            if (preferencias.IsProducaoEstimada)
                                item2.Sumario = totalDeProducaoEstimada == 0 ? 0 : CollectionHelper.SumProduct(item2.Valores, producaoEstimada) / totalDeProducaoEstimada;
                            else
                                item2.Sumario = totalDeProducaoEfetiva == 0 ? 0 : CollectionHelper.SumProduct(item2.Valores, producaoEfetiva) / totalDeProducaoEfetiva;
                            break;
                    }

                    // Atualizando os subtotais dos niveis acima
                    for (int i = 0; i < relatorio.Talhoes.Count; i++)
                    {
                        item.Valores[i] += item2.Valores[i];
                        grupo.Valores[i] += item2.Valores[i];
                    }

                    // Parent summaries are plain sums of the children's summaries, whatever the
                    // metric.
                    item.Sumario += item2.Sumario;
                }

                grupo.Sumario += item.Sumario;
            }

            // Até aqui os valores são totais por conta contábil! Daqui em diante os valores deverão ser reformatados de acordo com o critério

            // Obtém os grupos principais do relatório
            var grupoDeReceita = relatorio.Grupos.First(g => g.NomeConta == "RECEITA BRUTA");
            var grupoDeDeducoesDaReceita = relatorio.Grupos.First(g => g.NomeConta == "DEDUÇÕES DA RECEITA BRUTA");
            var grupoDeReceitaLiquida = relatorio.Grupos.First(g => g.NomeConta == "RECEITA LÍQUIDA");
            var grupoDeCustosVariaveis = relatorio.Grupos.First(g => g.NomeConta == "CUSTOS VARIAVEIS");
            var grupoDeCustosFixos = relatorio.Grupos.First(g => g.NomeConta == "CUSTOS FIXOS");
            var grupoDeCustoTotal = relatorio.Grupos.First(g => g.NomeConta == "CUSTO TOTAL");
            var grupoDeMargemDeContribuicao = relatorio.Grupos.First(g => g.NomeConta == "MARGEM DE CONTRIBUIÇÃO");
            var grupoDeResultado = relatorio.Grupos.First(g => g.NomeConta == "RESULTADO");

            // Calcula os resultados. Usando o critério apuração, os resultados serão calculados como
            // diferenças entre as colunas (grupos). Por exemplo, se o critério escolhido foi Valor por unidade de área,
            // o resultado será nominalmente igual à diferença entre a coluna margem de contribuição e a coluna
            // custos fixos. Note que este valor não será correto tecnicamente! Se foi usada uma outra métrica, e não área,
            // os resultados também não serão corretos. De qualquer forma, isto foi escolhido pelo cliente.
            for (int i = 0; i < relatorio.Talhoes.Count; i++)
            {
                // Example: revenue 1000, deductions 100, variable costs 400 and fixed costs 200
                // give net revenue 900, total cost 600, margin 500 and result 300.
                grupoDeReceitaLiquida.Valores[i] = grupoDeReceita.Valores[i] - grupoDeDeducoesDaReceita.Valores[i];
                grupoDeCustoTotal.Valores[i] = grupoDeCustosVariaveis.Valores[i] + grupoDeCustosFixos.Valores[i];
                grupoDeMargemDeContribuicao.Valores[i] = grupoDeReceitaLiquida.Valores[i] - grupoDeCustosVariaveis.Valores[i];
                grupoDeResultado.Valores[i] = grupoDeMargemDeContribuicao.Valores[i] - grupoDeCustosFixos.Valores[i];
            }

            grupoDeReceitaLiquida.Sumario = grupoDeReceita.Sumario - grupoDeDeducoesDaReceita.Sumario;
            grupoDeCustoTotal.Sumario = grupoDeCustosVariaveis.Sumario + grupoDeCustosFixos.Sumario;
            grupoDeMargemDeContribuicao.Sumario = grupoDeReceitaLiquida.Sumario - grupoDeCustosVariaveis.Sumario;
            grupoDeResultado.Sumario = grupoDeMargemDeContribuicao.Sumario - grupoDeCustosFixos.Sumario;
        }
        
        /// <summary>
        /// Drops grau-1 rows whose every cell is zero, and under the kept ones drops all-zero
        /// grau-2 rows. The fixed grau-0 groups are always kept. With no plots the Valores arrays
        /// are empty, so All is true and every row is removed.
        /// </summary>
        private void removeContasSemMovimentacao()
        {
            foreach (var item1 in relatorio.Grupos)
            {
                var temp1 = new List<ResultadoPorTalhaoDTO.Item>();

                foreach (var item2 in item1.Itens)
                {
                    if (item2.Valores.All(v => v == 0))
                    {
                        continue;
                    }

                    temp1.Add(item2);

                    var temp2 = new List<ResultadoPorTalhaoDTO.Item>();

                    foreach (var item3 in item2.Itens)
                    {
                        if (item3.Valores.All(v => v == 0))
                        {
                            continue;
                        }

                        temp2.Add(item3);
                    }

                    item2.Itens = temp2;
                }

                item1.Itens = temp1;
            }
        }

        /// <summary>
        /// "Alfabética" sorts rows by name; any other value sorts by Sumario descending, which
        /// relies on calcula having run. Both grau-1 and grau-2 levels are sorted, while the order
        /// of the grau-0 groups stays fixed.
        /// </summary>
        private void ordena(string ordem)
        {
            foreach (var item1 in relatorio.Grupos)
            {
                foreach (var item2 in item1.Itens)
                    item2.Itens = ordem == "Alfabética"
                        ? item2.Itens.OrderBy(s => s.NomeConta).ToList()
                        : item2.Itens.OrderByDescending(s => s.Sumario).ToList();

                item1.Itens = ordem == "Alfabética"
                    ? item1.Itens.OrderBy(s => s.NomeConta).ToList()
                    : item1.Itens.OrderByDescending(s => s.Sumario).ToList();
            }
        }

        #region Class Helpers

        // DTO Helpers

        /// <summary>
        /// A lavoura pode estar em vários centros de custos, com a mesma área e safra, por isso este agrupamento
        /// necessário quanto à origem dos dados!
        /// </summary>
        private class ProducaoEArea
        {
            public int IdLavoura { get; set; }
            public int IdCultura { get; set; }
            public int IdFazenda { get; set; }
            public int IdTalhao { get; set; }
            public int IdCentroDeCusto { get; set; }
            public int IdUnidadeDeNegocio { get; set; }
            
            public string CodigoDoTalhao { get; set; }
            public string NomeDoTalhao { get; set; }
            public string NomeDaVariedade { get; set; }
            public string Safra { get; set; }
            
            public decimal Area { get; set; }
            public decimal ProducaoEstimada { get; set; }
            public decimal ProducaoEfetiva { get; set; }
        }
        
        /// <summary>
        /// One cost movement; only Natureza values "DEBITO" and "CREDITO" count in
        /// consolidaCustosPorLavouraEContaContabil.
        /// </summary>
        private class Movimento
        {
            public int IdConta { get; set; }
            public int IdLavoura { get; set; }
            public string Natureza { get; set; }
            public DateTime DataDeReferencia { get; set; }
            public string Classificacao { get; set; }

            public string NomeDaConta { get; set; }
            public string NomeDaUnidadeDeNegocio { get; set; }
            public string CodigoDoTalhao { get; set; }

            public decimal Valor { get; set; }
        }

        private class MovimentoDeLavouraEContaContabil
        {
            public int IdConta { get; set; }
            public int IdLavoura { get; set; }
            public decimal TotalDeDebitos { get; set; }
            public decimal TotalDeCreditos { get; set; }
        }

        private class LancamentoPorOrigem
        {
            public string Origem { get; set; }
            public int? IdOrigem { get; set; }
            public int IdLancamento { get; set; }
        }

        /// <summary>
        /// One revenue entry; consolidaReceitasPorUnidadeDeNegocio sums Valor per business unit
        /// without looking at Natureza.
        /// </summary>
        private class Receita
        {
            public int IdUnidadeDeNegocio { get; set; }
            public string NomeDaUnidadeDeNegocio { get; set; }
            public int? IdFatura { get; set; }
            public string Natureza { get; set; }
            public DateTime DataDeReferencia { get; set; }
            public string Classificacao { get; set; }
            public string NomeDaConta { get; set; }
            public decimal Valor { get; set; }
        }
        
        private class ReceitaDeUnidadeDeNegocio
        {
            public int IdUnidadeDeNegocio { get; set; }
            public decimal Valor { get; set; }
        }

        /// <summary>
        /// One deduction entry; "DEBITO" adds to the net value and every other Natureza subtracts.
        /// </summary>
        private class DeducaoDaReceita
        {
            public int IdConta { get; set; }
            public int IdUnidadeDeNegocio { get; set; }
            public string Natureza { get; set; }
            public DateTime DataDeReferencia { get; set; }
            public string Classificacao { get; set; }

            public string NomeDaConta { get; set; }
            public string NomeDaUnidadeDeNegocio { get; set; }
            public decimal Valor { get; set; }
        }

        private class DeducaoDaReceitaDeUnidadeDeNegocio
        {
            public int IdConta { get; set; }
            public int IdUnidadeDeNegocio { get; set; }
            public decimal Valor { get; set; }
        }

        /// <summary>
        /// Total revenue of one lavoura in currency, rebuilt from the report cells, used as the
        /// numerator of the deduction split.
        /// </summary>
        private class ReceitaDeLavoura
        {
            public int IdLavoura { get; set; }
            public decimal Valor { get; set; }
        }

        #endregion
    }
}
