/*
 * Builds a realized cash-flow report as a grid of rows (opening balance, receipts and payments by
 * account, cash generation, closing balance) with one column per period between the filter's
 * dates. MontaFluxo runs a fixed sequence. It splits the date range into periods and builds a tree
 * of Movimento nodes from the chart of accounts. It then adds the opening balance, calls
 * carregaValores, rolls child cells up to parents and appends the derived rows. Finally it
 * flattens the tree into Detalhe rows by the chosen degree and order. All steps share the fluxo
 * field and the tree, and the interval count sizes every Valores array.
 */
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.interfaces.repositorios;
using Infra.TypeExtension;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using Domain.interfaces;
using DataAccess.Context;

namespace DataAccess.Reader
{
    public partial class FluxoDeCaixaRealizadoReader : BasicReader
    {
        /// <summary>
        /// Names of the top-level rows; calculaGeracaoDeCaixa and calculaSaldoFinal find rows by
        /// comparing Nome with these texts, so each must appear only once among the top-level rows.
        /// </summary>
        protected const string SaldoInicial = "SALDO INICIAL";
        protected const string Recebimentos = "RECEBIMENTOS";
        protected const string Pagamentos = "PAGAMENTOS";
        protected const string GeracaoDeCaixa = "GERAÇÃO DE CAIXA";
        protected const string SaldoFnal = "SALDO FINAL";

        /// <summary>
        /// Node of the report tree: the root holds the top-level rows, RECEBIMENTOS and PAGAMENTOS
        /// hold synthetic-account rows, and those hold analytic-account rows. IdConta and Grau are
        /// 0 for rows that are not accounts.
        /// </summary>
        private class Movimento
        {
            public int IdConta { get; }
            public string Nome { get; }
            public int Grau { get; }
            /// <summary>
            /// One cell per interval, in the order of fluxo.Intervalos; ValorTotal is the figure
            /// for the whole range and is kept apart from the cells.
            /// </summary>
            public decimal[] Valores { get; }
            public decimal ValorTotal { get; set; }
            public List<Movimento> Movimentos { get; }
            
            public Movimento(int id, string nome, int grau, int numeroDeCelulas)
            {
                IdConta = id;
                Nome = nome;
                Grau = grau;
                // Cells start at zero so acumula and the derived rows can add into them.
                Valores = new decimal[numeroDeCelulas];
                Movimentos = new List<Movimento>();
            }
        }
        

        /// <summary>
        /// Created with each reader; used here only to read the highest account degree.
        /// </summary>
        private readonly IRepositorio repositorio = new Repositorio();

        /// <summary>
        /// Result under construction, replaced at the start of MontaFluxo and written by the
        /// private steps, so one instance should build one report at a time.
        /// </summary>
        private FluxoDeCaixaRealizadoDTO fluxo;

        public FluxoDeCaixaRealizadoDTO MontaFluxo(FiltroDoFluxoDeCaixaRealizadoDTO filtro)
        {
            fluxo = new FluxoDeCaixaRealizadoDTO();

            // Must run first: it fills fluxo.Intervalos, whose count sizes every Valores array,
            // and for every mode but daily it moves filtro.DataInicial and DataFinal to period
            // bounds, so the opening balance is taken at the adjusted start and the caller sees
            // the changed filter.
            montaIntervalos(filtro);
            var hierarquia         = montaHierarquia(fluxo.Intervalos.Count);
            carregaSaldoInicial(filtro, hierarquia, fluxo.Intervalos.Count);
            carregaValores(hierarquia, filtro);
            // Roll-up must precede the derived rows: calculaGeracaoDeCaixa reads the rolled-up
            // RECEBIMENTOS and PAGAMENTOS, and rows appended later stay out of the roll-up.
            // Running it twice would double every parent.
            calculaTotaisDaHierarquia(hierarquia);
            calculaGeracaoDeCaixa(hierarquia);
            calculaSaldoFinal(hierarquia);
            fluxo.ComponentesDoSaldoFinal = carregaComponentesDoSaldoFinal(filtro);

            // Grau picks how deep the rows go; any other text leaves fluxo.Detalhes unassigned
            // here.
            switch (filtro.Grau)
            {
                case "Analítico": fluxo.Detalhes = montaDetalhesGrauAnalitico(hierarquia, filtro); break;
                case "Sintético": fluxo.Detalhes = montaDetalhesGrauSintetico(hierarquia, filtro); break;
                case "Analítico sem hierarquia" : fluxo.Detalhes = montaDetalhesGrauAnaliticoSemHierarquia(hierarquia, filtro); break;
            }
            return fluxo;
        }

        /// <summary>
        /// In every mode an interval is added only while its end is not after filtro.DataFinal; an
        /// unknown Intervalo text leaves the list empty.
        /// </summary>
        private void montaIntervalos(FiltroDoFluxoDeCaixaRealizadoDTO filtro)
        {
            fluxo.Intervalos = new List<FluxoDeCaixaRealizadoDTO.Intervalo>();

            switch (filtro.Intervalo)
            {
                case "IntervaloDiario":
                    var intervaloDiario = new FluxoDeCaixaRealizadoDTO.Intervalo
                    {
                        DataInicial = filtro.DataInicial,
                        DataFinal   = filtro.DataInicial
                    };

                    // One single-day interval per day, both ends inclusive: the 1st to the 3rd of
                    // a month gives three cells. If DataInicial is after DataFinal no interval is
                    // added.
                    while (intervaloDiario.DataFinal <= filtro.DataFinal)
                    {
                        fluxo.Intervalos.Add(intervaloDiario);
                        // The dates are moved on the object returned by Clone, not on the instance
                        // just added to the list.
                        intervaloDiario = intervaloDiario.Clone();
                        intervaloDiario.DataInicial = intervaloDiario.DataFinal.AddDays(1);
                        intervaloDiario.DataFinal   = intervaloDiario.DataFinal.AddDays(1);
                    }
                    break;

                case "IntervaloSemanal":
                    // The range is widened to whole weeks first, so the seven-day steps below line
                    // up with the adjusted end.
                    filtro.DataInicial = new MyDate().AjustaParaInicioDaSemana(filtro.DataInicial);
                    filtro.DataFinal = new MyDate().AjustaParaFimDaSemana(filtro.DataFinal);
                    var intervaloSemanal = new FluxoDeCaixaRealizadoDTO.Intervalo
                    {
                        DataInicial = filtro.DataInicial,
                        DataFinal = filtro.DataInicial.AddDays(6)
                    };
                    // Each interval spans seven days, start plus six; the next one starts the day
                    // after the previous end.
                    while (intervaloSemanal.DataFinal <= filtro.DataFinal)
                    {
                        fluxo.Intervalos.Add(intervaloSemanal);
                        intervaloSemanal = intervaloSemanal.Clone();
                        intervaloSemanal.DataInicial = intervaloSemanal.DataFinal.AddDays(1);
                        intervaloSemanal.DataFinal = intervaloSemanal.DataInicial.AddDays(6);
                    }
                    break;

                case "IntervaloQuinzenal":
                    // Fortnight bounds come from MyDate; each interval runs from a fortnight start
                    // to that fortnight's end, and the loop stops once that end passes the
                    // adjusted DataFinal.
                    filtro.DataInicial = new MyDate().AjustaParaInicioDaQuinzena(filtro.DataInicial);
                    filtro.DataFinal = new MyDate().AjustaParaFimDaQuinzena(filtro.DataFinal);
                    var intervaloQuinzenal = new FluxoDeCaixaRealizadoDTO.Intervalo
                    {
                        DataInicial = filtro.DataInicial,
                        DataFinal = new MyDate().AjustaParaFimDaQuinzena(filtro.DataInicial)
                    };
                    while (intervaloQuinzenal.DataFinal <= filtro.DataFinal)
                    {
                        fluxo.Intervalos.Add(intervaloQuinzenal);
                        intervaloQuinzenal = intervaloQuinzenal.Clone();
                        intervaloQuinzenal.DataInicial = new MyDate().AjustaParaInicioDaProximaQuinzena(intervaloQuinzenal.DataInicial);
                        intervaloQuinzenal.DataFinal = new MyDate().AjustaParaFimDaQuinzena(intervaloQuinzenal.DataInicial);
                    }
                    break;

                case "IntervaloMensal":
                    // Widened to whole months: 15 January to 10 March becomes 1 January to 31
                    // March, giving three intervals.
                    filtro.DataInicial = new DateTime(filtro.DataInicial.Year, filtro.DataInicial.Month, 1);
                    filtro.DataFinal = MyDate.UltimoDiaDoMes(filtro.DataFinal.Month, filtro.DataFinal.Year);
                    var intervaloMensal = new FluxoDeCaixaRealizadoDTO.Intervalo
                    {
                        DataInicial = filtro.DataInicial,
                        DataFinal = MyDate.UltimoDiaDoMes(filtro.DataInicial.Month, filtro.DataInicial.Year)
                    };
                    while (intervaloMensal.DataFinal <= filtro.DataFinal)
                    {
                        fluxo.Intervalos.Add(intervaloMensal);
                        intervaloMensal = intervaloMensal.Clone();
                        // Stepping from day 1 with AddMonths always lands on day 1 of the next
                        // month, so month lengths never shift the start.
                        intervaloMensal.DataInicial = intervaloMensal.DataInicial.AddMonths(1);
                        intervaloMensal.DataFinal = MyDate.UltimoDiaDoMes(intervaloMensal.DataInicial.Month, intervaloMensal.DataInicial.Year);
                    }
                    break;

                case "IntervaloAnual":
                    // Whole calendar years; each interval runs from 1 January to 31 December.
                    filtro.DataInicial = new DateTime(filtro.DataInicial.Year, 1, 1);
                    filtro.DataFinal = new DateTime(filtro.DataFinal.Year, 12, 31);
                    var intervaloAnual = new FluxoDeCaixaRealizadoDTO.Intervalo
                    {
                        DataInicial = filtro.DataInicial,
                        DataFinal = new DateTime(filtro.DataInicial.Year, 12, 31)
                    };
                    while (intervaloAnual.DataFinal <= filtro.DataFinal)
                    {
                        fluxo.Intervalos.Add(intervaloAnual);
                        intervaloAnual = intervaloAnual.Clone();
                        intervaloAnual.DataInicial = intervaloAnual.DataInicial.AddYears(1);
                        intervaloAnual.DataFinal = new DateTime(intervaloAnual.DataInicial.Year, 12, 31);
                    }
                    break;
            }
        }

        /// <summary>
        /// Synthetic accounts are those one degree below the highest degree from the repository,
        /// analytic accounts are at the highest degree, and accounts at any other degree are not
        /// used.
        /// </summary>
        private Movimento montaHierarquia(int numeroDeCelulas)
        {
            var movimento = new Movimento(0, null, 0, numeroDeCelulas);
            var contas = new ContaContabilRepository().ListaContasSemUsarCache();

            var grauAnalitico = repositorio.GrausDeContasContabeis.ConsultaMaiorGrau();
            var grauSintetico = grauAnalitico - 1;

            var contasSinteticas  = contas.Where(c => c.Grau == grauSintetico).ToList();
            // Grouped by IdContaMae so each synthetic account can fetch its children by its Id; a
            // key with no entries yields an empty sequence.
            var contasAnaliticas  = contas.Where(c => c.Grau == grauAnalitico).ToLookup(c => c.IdContaMae);

            var entradasESaidas   = new List<string> { Recebimentos, Pagamentos };

            foreach (var entradaOuSaida in entradasESaidas)
            {
                var familia = new Movimento(0, entradaOuSaida, 0, numeroDeCelulas);
                movimento.Movimentos.Add(familia);

                // The same synthetic accounts are repeated under both families as separate nodes,
                // so receipt and payment cells never share arrays.
                foreach (var contaSintetica in contasSinteticas)
                {
                    // The indent is part of Nome, six spaces for synthetic rows and twelve for
                    // analytic ones. It reaches NomeConta and takes part in alphabetical sorting.
                    var nomeNaMatriz = MyString.Spaces(6) + contaSintetica.Nome;
                    var pai          = new Movimento(contaSintetica.Id, nomeNaMatriz, contaSintetica.Grau, numeroDeCelulas);
                    var filhos       = contasAnaliticas[contaSintetica.Id].ToList();
                 
                    // A synthetic account with no analytic child gets no row in either family.
                    if (!filhos.Any())
                        continue;

                    familia.Movimentos.Add(pai);

                    foreach (var contaAnalitica in filhos)
                    {
                        // Analytic rows show the name followed by CodigoReduzido in parentheses:
                        // name X with code 42 gives "X (42)" after the indent.
                        nomeNaMatriz = MyString.Spaces(12) + string.Format("{0} ({1})", contaAnalitica.Nome, contaAnalitica.CodigoReduzido);
                        var filho    = new Movimento(contaAnalitica.Id, nomeNaMatriz, contaAnalitica.Grau, numeroDeCelulas);
                        pai.Movimentos.Add(filho);
                    }
                }
            }
            return movimento;
        }

        /// <summary>
        /// Sums the movements due before the start date, for the selected companies and current
        /// accounts. ENTRADA counts as positive and any other Natureza as negative, so entries of
        /// 300 and 200 with an outflow of 100 give 400.
        /// </summary>
        private void carregaSaldoInicial(FiltroDoFluxoDeCaixaRealizadoDTO filtro, Movimento hierarquia, int numeroDeCelulas)
        {
            var contasCorrentes = Db.GetTable<ContaCorrenteEntity>();
            var movimentacoes   = Db.GetTable<MovimentacaoFinanceiraEntity>();

            var somas = contasCorrentes.Join(movimentacoes,
                contaCorrente => contaCorrente.Id,
                movimentacao  => movimentacao.IdContaCorrente,
                (contaCorrente, movimentacao) => new { contaCorrente, movimentacao })

                .Where(lambda =>
                    lambda.movimentacao.DataVencimento < filtro.DataInicial
                    && filtro.IdsEmpresas.Contains(lambda.contaCorrente.IdEmpresa)
                    && filtro.IdsContasCorrentes.Contains(lambda.movimentacao.IdContaCorrente))

                .Select(lambda => lambda.movimentacao.Natureza == "ENTRADA" ?
                    lambda.movimentacao.Valor :
                    -lambda.movimentacao.Valor);
            decimal total;

            // In LINQ to SQL, Sum over an empty query throws InvalidOperationException because the
            // SQL sum is null. So no prior movements gives an opening balance of zero.
            try   { total = somas.Sum(); }
            catch (InvalidOperationException) { total = 0; }

            var movimento = new Movimento(0, SaldoInicial, 0, numeroDeCelulas);
            // Only the first cell holds the balance, the position before the first interval;
            // calculaSaldoFinal reads it from there.
            movimento.Valores[0] = total;
            movimento.ValorTotal = total;
            // Inserted at index 0 so the opening balance is the first top-level row in the output.
            hierarquia.Movimentos.Insert(0, movimento);
        }

        /// <summary>
        /// Adds the lower node's cells and total into the upper one, cell by cell; both arrays have
        /// the same length because every node is sized from the same interval count.
        /// </summary>
        private void acumula(Movimento movimentoSuperior, Movimento movimentoInferior)
        {
            for (var i = 0; i < movimentoSuperior.Valores.Length; i++)
            {
                movimentoSuperior.Valores[i] += movimentoInferior.Valores[i];
            }
            movimentoSuperior.ValorTotal += movimentoInferior.ValorTotal;
        }

        /// <summary>
        /// Bottom-up: each analytic child is added into its synthetic parent before that parent is
        /// added into its family, so a family ends with its own values plus all descendants. SALDO
        /// INICIAL has no children and is unchanged.
        /// </summary>
        private void calculaTotaisDaHierarquia(Movimento hierarquia)
        {
            foreach (var entrada in hierarquia.Movimentos)
            {
                foreach (var pai in entrada.Movimentos)
                {
                    foreach (var filho in pai.Movimentos)
                    {
                        acumula(pai, filho);
                    }
                    acumula(entrada, pai);
                }
            }
        }

        /// <summary>
        /// Receipts minus payments, per cell and in total: receipts of 1000 and payments of 400 in
        /// a cell give 600. The row is appended after PAGAMENTOS.
        /// </summary>
        private void calculaGeracaoDeCaixa(Movimento hierarquia)
        {
            // First throws if the row is missing; montaHierarquia always adds both families.
            var recebimentos = hierarquia.Movimentos.Where(m => m.Nome == Recebimentos).First();
            var pagamentos = hierarquia.Movimentos.Where(m => m.Nome == Pagamentos).First();
            var geracaoDeCaixa = new Movimento(0, GeracaoDeCaixa, 0, pagamentos.Valores.Length);
            for (var i = 0; i < geracaoDeCaixa.Valores.Length; i++)
            {
                geracaoDeCaixa.Valores[i] += recebimentos.Valores[i] - pagamentos.Valores[i];
            }
            geracaoDeCaixa.ValorTotal = recebimentos.ValorTotal - pagamentos.ValorTotal;
            hierarquia.Movimentos.Add(geracaoDeCaixa);
        }

        /// <summary>
        /// Running balance: the first cell is the opening balance plus the first period's
        /// generation, and each later cell is the previous cell plus that period's generation.
        /// Opening 500 with generation 100, -50, 200 gives 600, 550, 750, and the total is 500 plus
        /// the generation total.
        /// </summary>
        private void calculaSaldoFinal(Movimento hierarquia)
        {
            var saldoInicial = hierarquia.Movimentos.Where(m => m.Nome == SaldoInicial).First();
            var geracaoDeCaixa = hierarquia.Movimentos.Where(m => m.Nome == GeracaoDeCaixa).First();
            var saldoFinal = new Movimento(0, "SALDO FINAL", 0, geracaoDeCaixa.Valores.Length);
            saldoFinal.Valores[0] = saldoInicial.Valores[0] + geracaoDeCaixa.Valores[0];
            for (var i = 1; i < saldoFinal.Valores.Length; i++)
            {
                saldoFinal.Valores[i] += saldoFinal.Valores[i - 1] + geracaoDeCaixa.Valores[i];
            }
            saldoFinal.ValorTotal = saldoInicial.ValorTotal + geracaoDeCaixa.ValorTotal;
            hierarquia.Movimentos.Add(saldoFinal);
        }

        /// <summary>
        /// Emits every top-level row, then under each its synthetic rows in the chosen order. A
        /// synthetic row whose ValorTotal is zero is hidden even if its cells are not, for example
        /// +100 and -100 in two periods.
        /// </summary>
        private List<FluxoDeCaixaRealizadoDTO.Detalhe> montaDetalhesGrauSintetico(Movimento hierarquia, FiltroDoFluxoDeCaixaRealizadoDTO filtro)
        {
            var detalhes = new List<FluxoDeCaixaRealizadoDTO.Detalhe>();
            foreach (var entrada in hierarquia.Movimentos)
            {
                detalhes.Add(montaDetalhe(entrada));
                var pais = ordena(entrada.Movimentos, filtro.Ordem);
                foreach (var pai in pais)
                {
                    if (pai.ValorTotal == 0)
                        continue;
                    detalhes.Add(montaDetalhe(pai));
                }
            }
            return detalhes;
        }

        /// <summary>
        /// As the synthetic view, but each shown synthetic row is followed by its non-zero analytic
        /// rows, sorted within that parent; analytic rows of a hidden parent are not shown.
        /// </summary>
        private List<FluxoDeCaixaRealizadoDTO.Detalhe> montaDetalhesGrauAnalitico(Movimento hierarquia, FiltroDoFluxoDeCaixaRealizadoDTO filtro)
        {
            var detalhes = new List<FluxoDeCaixaRealizadoDTO.Detalhe>();
            foreach (var entrada in hierarquia.Movimentos)
            {
                detalhes.Add(montaDetalhe(entrada));
                var pais = ordena(entrada.Movimentos, filtro.Ordem);
                foreach (var pai in pais)
                {
                    if (pai.ValorTotal == 0)
                        continue;
                    detalhes.Add(montaDetalhe(pai));
                    var filhos = ordena(pai.Movimentos, filtro.Ordem);
                    foreach (var filho in filhos)
                    {
                        if (filho.ValorTotal == 0)
                            continue;
                        detalhes.Add(montaDetalhe(filho));
                    }
                }
            }
            return detalhes;
        }

        /// <summary>
        /// Drops the synthetic level: the analytic rows of all parents in a family are pooled and
        /// sorted together under the family row. A parent whose total is zero hides its children
        /// even when theirs are not, e.g. children of +50 and -50.
        /// </summary>
        private List<FluxoDeCaixaRealizadoDTO.Detalhe> montaDetalhesGrauAnaliticoSemHierarquia(Movimento hierarquia, FiltroDoFluxoDeCaixaRealizadoDTO filtro)
        {
            var detalhes = new List<FluxoDeCaixaRealizadoDTO.Detalhe>();

            foreach (var entrada in hierarquia.Movimentos)
            {
                var movimentos = new List<Movimento>();

                detalhes.Add(montaDetalhe(entrada));
                foreach (var pai in entrada.Movimentos)
                {
                    if (pai.ValorTotal == 0)
                        continue;
                    foreach (var filho in pai.Movimentos)
                    {
                        if (filho.ValorTotal == 0)
                            continue;

                        movimentos.Add(filho);
                    }
                }

                movimentos = ordena(movimentos, filtro.Ordem);
                foreach (var movimento in movimentos)
                {
                    detalhes.Add(montaDetalhe(movimento));
                }
            }
            return detalhes;
        }

        /// <summary>
        /// "Alfabética" sorts by Nome, whose indent is equal within one level; "Valor" sorts by
        /// total, highest first; any other text returns the same list in tree order. LINQ ordering
        /// is stable, so ties keep tree order.
        /// </summary>
        private List<Movimento> ordena(List<Movimento> movimentos, string ordem)
        {
            switch (ordem)
            {
                case "Alfabética": return movimentos.OrderBy(m => m.Nome).ToList();
                case "Valor": return movimentos.OrderByDescending(m => m.ValorTotal).ToList();
            }

            return movimentos;
        }

        /// <summary>
        /// Copies the cells into a new array so the Detalhe does not share the Movimento's array.
        /// </summary>
        private DataTransfer.DTO.FluxoDeCaixaRealizadoDTO.Detalhe montaDetalhe(Movimento movimento)
        {
            var detalhe = new FluxoDeCaixaRealizadoDTO.Detalhe
            {
                IdConta   = movimento.IdConta,
                NomeConta = movimento.Nome,
                Grau      = movimento.Grau,
                Valores   = new decimal[movimento.Valores.Length]
            };
            for (var i = 0; i < movimento.Valores.Length; i++)
            {
                detalhe.Valores[i] = movimento.Valores[i];
            }
            detalhe.ValorTotal = movimento.ValorTotal;
            return detalhe;
        }
    }
}
