/*
 * Builds a per-animal herd performance report for a period. Herd movements are grouped by animal
 * into stays, each opened by an entry movement and updated by later exits and weighings. Each stay
 * is then given feed consumption, feed cost and a per-head share of its cost center's monthly
 * variable and fixed accounting costs. Finally one DTO item per animal with at least one stay is
 * appended to the Desempenho property. The steps share DataInicial, DataFinal and the per-center
 * monthly animal counts, so they must run in the order ListaDesempenhoPorAnimal calls them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MySql.Data.MySqlClient;
using DataTransfer.DTO;
using Infra.TypeExtension;
using DataAccess.Entity;
using Domain;
using DataAccess.Context;
using System.Diagnostics;
using System.Data.Linq;
using Constants.VO;

namespace DataAccess.Reader
{
    public partial class DesempenhoPorAnimalReader : BasicReader
    {
        /// <summary>
        /// Result container. Items are only appended, never cleared, so calling
        /// ListaDesempenhoPorAnimal twice on one instance adds both result sets here.
        /// </summary>
        private DesempenhoPorAnimalDTO Desempenho { get; } = new DesempenhoPorAnimalDTO { Itens = new List<DesempenhoPorAnimalDTO.Item>() };

        /// <summary>
        /// Used only to list the cost centers of kind "Local de pecuária", which are the only
        /// centers that receive monthly animal counts and cost shares.
        /// </summary>
        private readonly Domain.interfaces.IRepositorio repositorio = new Repositorio();

        /// <summary>
        /// One herd movement row for an animal. Natureza decides whether carregaAnimais treats it
        /// as an entry, an exit or a weighing.
        /// </summary>
        private class Movimento
        {
            public int IdAnimal { get; set; }
            public int IdMovimentoDeRebanho { get; set; }
            public string NomeDaEmpresa { get; set; }
            public string NomeDoLocal { get; set; }
            public string Codigo { get; set; }
            public string Codigo2 { get; set; }
            public string Codigo3 { get; set; }
            public string Categoria { get; set; }
            public string NomeDaRaca { get; set; }
            public string Procedencia { get; set; }
            public DateTime? Data { get; set; }
            public decimal? Peso { get; set; }
            public decimal Valor { get; set; }
            public decimal? ValorFrete { get; set; }
            public decimal? ValorComissao { get; set; }
            public int IdCentroDeCusto { get; set; }
            /// <summary>
            /// The id can be set but not read from outside. Callers use TipoDeMovimento and
            /// Natureza, which resolve the value object from it on every access.
            /// </summary>
            public int IdTipoDeMovimento { private get; set; }
            public decimal? PesoCarcaca { get; set; }
            public decimal? RendimentoCarcaca { get; set; }
            public TipoDeMovimentoDeRebanhoVO TipoDeMovimento => TipoDeMovimentoDeRebanhoVO.Tipo(IdTipoDeMovimento);
            public string Natureza => TipoDeMovimentoDeRebanhoVO.Tipo(IdTipoDeMovimento).Natureza;
        }

        /// <summary>
        /// Identity data comes from the animal's first movement row. Estadias holds its stays in
        /// the order the sorted movements opened them.
        /// </summary>
        private class Animal
        {
            public int IdAnimal { get; set; }
            public string Codigo { get; set; }
            public string Codigo2 { get; set; }
            public string Codigo3 { get; set; }
            public string Categoria { get; set; }
            public string NomeDaRaca { get; set; }
            public string Procedencia { get; set; }
            public decimal ValorVacinasEMedicamentos { get; set; }
            public List<Estadia> Estadias { get; } = new List<Estadia>();
        }

        /// <summary>
        /// One period at a cost center, from an entry movement up to the exit that closes it.
        /// DataDaSaida stays null while the stay is open.
        /// </summary>
        private class Estadia
        {
            public string NomeDaEmpresa { get; set; }
            public string NomeDoLocal { get; set; }
            public DateTime DataDaEntrada { get; set; }
            public decimal PesoDeEntrada { get; set; }
            public DateTime? DataDaSaida { get; set; }
            public string TipoDeSaida { get; set; }
            public decimal? PesoDeSaida { get; set; }
            public DateTime? DataDaUltimaPesagem { get; set; }
            public decimal? UltimoPeso { get; set; }
            public int ConsumoDeRacao { get; set; }
            public decimal CustoComRacoes { get; set; }
            public decimal CustoVariavel { get; set; }
            public decimal CustoFixo { get; set; }
            public int IdCentroDeCusto { get; set; }
            public decimal? RendimentoCarcaca { get; set; }
            public decimal? PesoCarcaca { get; set; }
            public decimal ValorDeEntrada { get; set; }
            /// <summary>
            /// Freight and commission add up the values from the entry and from every exit applied
            /// to the stay.
            /// </summary>
            public decimal ValorFrete { get; set; }
            public decimal ValorComissao { get; set; }
            public decimal? ValorDeSaida { get; set; }
        }

        /// <summary>
        /// Per-category consumption quantities for one cost center and reference date, summed over
        /// a stay's date range by carregaConsumos.
        /// </summary>
        private class Consumo
        {
            public decimal IdCentroDeCusto { get; set; }
            public DateTime DataDeReferencia { get; set; }
            public decimal ConsumoPorBezerro { get; set; }
            public decimal ConsumoPorBezerra { get; set; }
            public decimal ConsumoPorNovilho { get; set; }
            public decimal ConsumoPorNovilha { get; set; }
            public decimal ConsumoPorBoi { get; set; }
            public decimal ConsumoPorVaca { get; set; }
            public decimal ConsumoPorTouro { get; set; }
        }

        private class VacinasEMedicamentos
        {
            public int IdAnimal { get; set; }
            public decimal Valor { get; set; }
        }

        private class CustoRacoes
        {
            public int IdCentroDeCusto { get; set; }
            public DateTime Data { get; set; }
            public decimal Valor { get; set; }
        }

        /// <summary>
        /// Net variable and fixed accounting cost of one cost center for one calendar month.
        /// </summary>
        private class Custo
        {
            public int IdCentroDeCusto { get; set; }
            public int Ano { get; set; }
            public int Mes { get; set; }
            public decimal CustoVariavel { get; set; }
            public decimal CustoFixo { get; set; }
        }

        /// <summary>
        /// One calendar year touched by the span from the earliest movement to today, with the
        /// number of days of that span falling in the year.
        /// </summary>
        private class AnoDeCompetencia
        {
            public int Ano { get; set; }
            public int NumeroDeDias { get; set; }
            public int NumeroDeAnimais { get; set; }
        }

        private class ContagemDeAnimaisPorAno
        {
            public int AnoInicial { get; set; }
            public int AnoFinal { get; set; }
            public int NumeroDeAnimais { get; set; }
        }

        private class MesDeCompetencia
        {
            public int AnoEMes { get; }
            public int NumeroDeAnimais { get; set; }

            public MesDeCompetencia(int ano, int mes)
            {
                // Packs year and month as a yyyymm integer, e.g. 2023 and 4 give "202304" and then
                // 202304, so keys compare in calendar order.
                AnoEMes = string.Format("{0}{1:00}", ano, mes).ToInt();
            }
        }

        /// <summary>
        /// Meses is keyed by the same yyyymm integer as MesDeCompetencia.AnoEMes.
        /// </summary>
        private class ContagemDeAnimaisPorCentroDeCusto
        {
            public int IdCentroDeCusto { get; set; }
            public Dictionary<int, MesDeCompetencia> Meses { get; set; }
        }

        /// <summary>
        /// Set at the start of ListaDesempenhoPorAnimal. DataFinal is the end date that
        /// carregaConsumos and carregaCustosRacoes use for stays with no exit.
        /// </summary>
        private DateTime DataInicial { get; set; }

        private DateTime DataFinal { get; set; }

        /// <summary>
        /// Runs the whole pipeline for one period. Every later step reads the animals and stays
        /// built from the movement list, and carregaOutrosCustos divides each month's cost by the
        /// counts from calculaContagemDeAnimaisPorMes, so that call must come first.
        /// </summary>
        public DesempenhoPorAnimalDTO ListaDesempenhoPorAnimal(BasicPeriodoDTO periodo)
        {
            DataInicial = periodo.DataInicial;
            DataFinal = periodo.DataFinal;

            var queryMovimentos = recuperaMovimentos();

            // Materialized once, because both the year list and the animal list enumerate the
            // movements.
            var movimentos = queryMovimentos.ToList();

            var anos = carregaAnosDeCompetencia(movimentos);

            var queryConsumos = recuperaConsumos();

            var queryCustosVacinasEMedicamentos = recuperaCustosVacinasEMedicamentos();

            var queryCustosRacoes = recuperaCustosRacoes();

            // The accounting query's year range comes from anos, so anos has to be built before
            // this call.
            var queryCustos = recuperaOutrosCustos(anos);

            var animais = carregaAnimais(movimentos);

            var queryContagemDeAnimaisPorAno = recuperaContagemDeAnimaisPorAno();

            var centros = calculaContagemDeAnimaisPorMes(periodo, animais);

            carregaContagemDeAnimaisPorAno(anos, queryContagemDeAnimaisPorAno);

            carregaConsumos(animais, queryConsumos);

            carregaCustosVacinasEMedicamentos(animais, queryCustosVacinasEMedicamentos);

            carregaCustosRacoes(animais, queryCustosRacoes);

            carregaOutrosCustos(animais, centros, queryCustos);

            carregaDesempenhos(animais);

            return Desempenho;
        }

        /// <summary>
        /// Groups movements by animal and replays them in date order to build stays. Animals whose
        /// movements contain no entry still get an Animal with an empty Estadias list.
        /// </summary>
        private List<Animal> carregaAnimais(IEnumerable<Movimento> queryMovimentos)
        {
            var queryAnimais = queryMovimentos.ToLookup(i => i.IdAnimal);

            var lista = new List<Animal>();

            foreach (var animal in queryAnimais)
            {
                // Identity fields come from the group's first row in source order, not from the
                // earliest movement.
                var primeiroItem = animal.First();

                var item = new Animal
                {
                    Categoria = primeiroItem.Categoria,
                    Codigo = primeiroItem.Codigo,
                    Codigo2 = primeiroItem.Codigo2,
                    Codigo3 = primeiroItem.Codigo3,
                    IdAnimal = primeiroItem.IdAnimal,
                    NomeDaRaca = primeiroItem.NomeDaRaca,
                    Procedencia = primeiroItem.Procedencia
                };

                // Date first, then movement id, so an entry and an exit on the same day are
                // applied in id order.
                var movimentos = animal.OrderBy(m => m.Data).ThenBy(m => m.IdMovimentoDeRebanho);

                // The currently open stay. Exits and weighings that come before any entry are
                // ignored by the continue statements below.
                Estadia estadia = null;

                foreach (var movimento in movimentos)
                {
                    switch (movimento.Natureza)
                    {
                        case "Entrada":
                            // Every entry opens a new stay. A stay that got no exit remains in the
                            // list with DataDaSaida null.
                            estadia = new Estadia();

                            // Entries must carry a date and a weight: Value on a null Data or Peso
                            // throws InvalidOperationException.
                            estadia.DataDaEntrada = movimento.Data.Value;
                            estadia.DataDaUltimaPesagem = movimento.Data;
                            estadia.IdCentroDeCusto = movimento.IdCentroDeCusto;
                            estadia.NomeDaEmpresa = movimento.NomeDaEmpresa;
                            estadia.NomeDoLocal = movimento.NomeDoLocal;
                            estadia.PesoDeEntrada = movimento.Peso.Value;
                            estadia.UltimoPeso = movimento.Peso;
                            estadia.ValorDeEntrada = movimento.Valor;
                            estadia.ValorFrete = movimento.ValorFrete.GetValueOrDefault();
                            estadia.ValorComissao = movimento.ValorComissao.GetValueOrDefault();

                            item.Estadias.Add(estadia);
                            break;

                        // The exit writes into the current stay without clearing it, so a later
                        // exit or weighing before the next entry updates the same stay again.
                        case "Saída":
                            if (estadia == null)
                                continue;

                            estadia.DataDaSaida = movimento.Data;
                            // The company name is replaced by the exit's, while NomeDoLocal keeps
                            // the entry's value.
                            estadia.NomeDaEmpresa = movimento.NomeDaEmpresa;
                            estadia.PesoDeSaida = movimento.Peso;
                            estadia.PesoCarcaca = movimento.PesoCarcaca;
                            estadia.TipoDeSaida = movimento.TipoDeMovimento.Nome;
                            estadia.ValorDeSaida = movimento.Valor;
                            // Added to the values from the entry, not replacing them.
                            estadia.ValorFrete += movimento.ValorFrete.GetValueOrDefault();
                            estadia.ValorComissao += movimento.ValorComissao.GetValueOrDefault();
                            estadia.RendimentoCarcaca = movimento.RendimentoCarcaca;

                            // The exit weight becomes the last weight only if its date is strictly
                            // later. A null date or the same date keeps the earlier weight,
                            // because a lifted comparison with null is false.
                            estadia.UltimoPeso = movimento.Data > estadia.DataDaUltimaPesagem ? movimento.Peso : estadia.UltimoPeso;
                            estadia.DataDaUltimaPesagem = movimento.Data > estadia.DataDaUltimaPesagem ? movimento.Data : estadia.DataDaUltimaPesagem;
                            break;

                        case "Pesagem":
                            if (estadia == null)
                                continue;

                            // Same rule as for exits: only a strictly later dated weighing
                            // replaces the last weight and its date.
                            estadia.UltimoPeso = movimento.Data > estadia.DataDaUltimaPesagem ? movimento.Peso : estadia.UltimoPeso;
                            estadia.DataDaUltimaPesagem = movimento.Data > estadia.DataDaUltimaPesagem ? movimento.Data : estadia.DataDaUltimaPesagem;
                            break;
                    }
                }

                lista.Add(item);
            }

            return lista;
        }

        /// <summary>
        /// Walks one day at a time from the earliest movement date to today, counting the days that
        /// fall in each year. E.g. earliest 2022-12-30 and today 2023-01-02 give 2022 with 2 days
        /// and 2023 with 2 days. An empty list gives only today's year with 1 day, and the list
        /// always has at least one entry.
        /// </summary>
        private List<AnoDeCompetencia> carregaAnosDeCompetencia(IEnumerable<Movimento> movimentos)
        {
            // Every movement must have a date, since Value throws on null.
            var menorData = movimentos.Select(e => e.Data.Value).DefaultIfEmpty(DateTime.Today).Min();
            var dataFim = DateTime.Today;

            var dataInicio = menorData;
            var ano = new AnoDeCompetencia { Ano = menorData.Year };
            var lista = new List<AnoDeCompetencia> { ano };

            while (dataInicio <= dataFim)
            {
                if (dataInicio.Year != ano.Ano)
                {
                    ano = new AnoDeCompetencia { Ano = dataInicio.Year };
                    lista.Add(ano);
                }
                ano.NumeroDeDias += 1;
                dataInicio = dataInicio.AddDays(1);
            }

            return lista;
        }

        /// <summary>
        /// Returns a deferred query of monthly net costs per cost center over the years in anos.
        /// Min and Max need a non-empty list, which carregaAnosDeCompetencia always returns.
        /// </summary>
        private IQueryable<Custo> recuperaOutrosCustos(IEnumerable<AnoDeCompetencia> anos)
        {
            var menorAno = anos.Min(a => a.Ano);
            var maiorAno = anos.Max(a => a.Ano);

            var db = Db;

            // Only non-forecast postings with a cost center, whose reference year is inside the
            // range, are grouped by center, year and month.
            var queryCustos = (from partida in db.GetTable<Domain.entity.PartidaContabil>()
                               join conta in db.GetTable<ContaContabilEntity>() on partida.IdContaContabil equals conta.Id
                               where partida.DataReferencia.Year >= menorAno && partida.DataReferencia.Year <= maiorAno && partida.IdCentroDeCusto != null && !partida.IsPrevisao
                               group new
                               {
                                   IdCentroDeCusto = partida.IdCentroDeCusto.Value,
                                   Ano = partida.DataReferencia.Year,
                                   Mes = partida.DataReferencia.Month,
                                   Natureza = partida.Natureza,
                                   Grupo = conta.GrupoDeOrcamentoAgricola,
                                   Valor = partida.Valor
                               } by new
                               {
                                   IdCentroDeCusto = partida.IdCentroDeCusto.Value,
                                   Ano = partida.DataReferencia.Year,
                                   Mes = partida.DataReferencia.Month,
                               } into grupo
                               select new Custo()
                               {
                                   // Debits add and any other nature subtracts, and only the
                                   // matching budget group counts. E.g. a variable-cost debit of
                                   // 100 and credit of 30 in one month give CustoVariavel 70,
                                   // while postings of other groups contribute 0.
                                   IdCentroDeCusto = grupo.Key.IdCentroDeCusto,
                                   Ano = grupo.Key.Ano,
                                   Mes = grupo.Key.Mes,
                                   CustoVariavel = grupo.Sum(p => p.Grupo == "CUSTOS VARIAVEIS" ? (p.Natureza == "DEBITO" ? p.Valor : -p.Valor) : 0),
                                   CustoFixo = grupo.Sum(p => p.Grupo == "CUSTOS FIXOS" ? (p.Natureza == "DEBITO" ? p.Valor : -p.Valor) : 0),
                               });

            return queryCustos;
        }

        /// <summary>
        /// Builds a month table for each livestock cost center covering the period, then counts,
        /// for each month, how many stays at that center touch it.
        /// </summary>
        private Dictionary<int, ContagemDeAnimaisPorCentroDeCusto> calculaContagemDeAnimaisPorMes(BasicPeriodoDTO periodo, List<Animal> animais)
        {
            var centros = repositorio
                .CentrosDeCustos
                .Lista("Local de pecuária").Select(c => new ContagemDeAnimaisPorCentroDeCusto
                {
                    IdCentroDeCusto = c.Id,
                    Meses = new Dictionary<int, MesDeCompetencia>(),

                }).ToDictionary(c => c.IdCentroDeCusto);

            foreach (var centro in centros)
            {
                // Months run from the period's start month to its end month inclusive. E.g. Nov
                // 2023 to Feb 2024 gives keys 202311, 202312, 202401 and 202402. The first month
                // is always added, even when DataFinal comes before DataInicial.
                var ano = periodo.DataInicial.Year;
                var mes = periodo.DataInicial.Month;
                while (true)
                {
                    var anoEMes = string.Format("{0}{1:00}", ano, mes).ToInt();
                    var comp = new MesDeCompetencia(ano, mes);

                    centro.Value.Meses.Add(anoEMes, comp);

                    mes++;
                    if (mes > 12)
                    {
                        mes = 1;
                        ano++;
                    }

                    if (ano > periodo.DataFinal.Year ||
                       (ano == periodo.DataFinal.Year && mes > periodo.DataFinal.Month))
                        break;
                }
            }

            // Each stay adds one to every month key from its entry month up to its exit month, or
            // up to today if it is still open. Months outside the period have no key, and
            // TryGetValue skips them.
            foreach (var animal in animais)
            {
                foreach (var estadia in animal.Estadias)
                {
                    var ano = estadia.DataDaEntrada.Year;
                    var mes = estadia.DataDaEntrada.Month;
                    var saida = !estadia.DataDaSaida.HasValue ? DateTime.Today : estadia.DataDaSaida.Value;

                    // Stays at centers missing from the livestock list are not counted, and so
                    // later receive no share of that center's costs.
                    if (!centros.ContainsKey(estadia.IdCentroDeCusto))
                        continue;

                    var cadaCentro = centros[estadia.IdCentroDeCusto];

                    while (true)
                    {
                        var anoEMes = string.Format("{0}{1:00}", ano, mes).ToInt();

                        if (cadaCentro.Meses.TryGetValue(anoEMes, out MesDeCompetencia comp))
                            comp.NumeroDeAnimais += 1;

                        mes++;
                        if (mes > 13)
                        {
                            mes = 1;
                            ano++;
                        }

                        if (ano > saida.Year ||
                           (ano == saida.Year && mes > saida.Month))
                            break;
                    }
                }
            }

            return centros;
        }

        /// <summary>
        /// A year's animal count is the sum over rows whose year range includes it. Years with no
        /// matching rows keep their previous value, 0 by default.
        /// </summary>
        private void carregaContagemDeAnimaisPorAno(IEnumerable<AnoDeCompetencia> anos, IEnumerable<ContagemDeAnimaisPorAno> queryContagemDeAnimaisPorAno)
        {
            var queryTotalDeAnimaisPorAno = queryContagemDeAnimaisPorAno.ToList();

            foreach (var ano in anos)
            {
                var filtradaPorAno = queryTotalDeAnimaisPorAno
                    .Where(c => c.AnoInicial <= ano.Ano && c.AnoFinal >= ano.Ano)
                    .ToList();

                if (!filtradaPorAno.Any())
                    continue;

                ano.NumeroDeAnimais = filtradaPorAno.Sum(c => c.NumeroDeAnimais);
            }
        }

        /// <summary>
        /// Sums the per-category consumption over each stay's dates, inclusive at both ends, using
        /// DataFinal as the end of open stays. A center without rows gives an empty group and a sum
        /// of 0. A category not listed leaves ConsumoDeRacao at 0.
        /// </summary>
        private void carregaConsumos(List<Animal> animais, System.Linq.IQueryable<Consumo> queryConsumos)
        {
            var consumos = queryConsumos.ToLookup(c => c.IdCentroDeCusto);

            foreach (var animal in animais)
            {
                foreach (var estadia in animal.Estadias)
                {
                    var dataInicial = estadia.DataDaEntrada;
                    var dataFinal = estadia.DataDaSaida.HasValue ? estadia.DataDaSaida.GetValueOrDefault() : DataFinal;
                    // The lookup key is decimal, so the int center id is widened to decimal for
                    // the indexer.
                    var consumo = consumos[estadia.IdCentroDeCusto].Where(c => c.DataDeReferencia >= dataInicial && c.DataDeReferencia <= dataFinal);

                    switch (animal.Categoria)
                    {
                        case "Bezerro":
                            // The cast truncates toward zero, e.g. 12.9 becomes 12.
                            estadia.ConsumoDeRacao = (int)consumo.Sum(c => c.ConsumoPorBezerro);
                            break;

                        case "Bezerra":
                            estadia.ConsumoDeRacao = (int)consumo.Sum(c => c.ConsumoPorBezerra);
                            break;

                        case "Novilho":
                            estadia.ConsumoDeRacao = (int)consumo.Sum(c => c.ConsumoPorNovilho);
                            break;

                        case "Novilha":
                            estadia.ConsumoDeRacao = (int)consumo.Sum(c => c.ConsumoPorNovilha);
                            break;

                        case "Boi":
                            estadia.ConsumoDeRacao = (int)consumo.Sum(c => c.ConsumoPorBoi);
                            break;

                        case "Vaca":
                            estadia.ConsumoDeRacao = (int)consumo.Sum(c => c.ConsumoPorVaca);
                            break;

                        case "Touro":
                            estadia.ConsumoDeRacao = (int)consumo.Sum(c => c.ConsumoPorTouro);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// ToDictionary throws ArgumentException if two rows share an IdAnimal. Animals without a
        /// row keep a vaccine and medicine value of 0.
        /// </summary>
        private void carregaCustosVacinasEMedicamentos(List<Animal> animais, System.Linq.IQueryable<VacinasEMedicamentos> queryVacinasEMedicamentos)
        {
            var vacinasEMedicamentos = queryVacinasEMedicamentos.ToDictionary(v => v.IdAnimal);

            foreach (var animal in animais)
            {
                if (!vacinasEMedicamentos.ContainsKey(animal.IdAnimal))
                    continue;

                var custo = vacinasEMedicamentos[animal.IdAnimal];

                animal.ValorVacinasEMedicamentos = custo.Valor;
            }
        }

        /// <summary>
        /// Feed cost of a stay is the sum of its center's rows dated from entry to exit inclusive,
        /// or to DataFinal for open stays. A stay with no rows keeps 0.
        /// </summary>
        private void carregaCustosRacoes(List<Animal> animais, System.Linq.IQueryable<CustoRacoes> queryCustosRacoes)
        {
            var custos = queryCustosRacoes.ToLookup(c => c.IdCentroDeCusto);

            foreach (var animal in animais)
            {
                foreach (var estadia in animal.Estadias)
                {
                    var dataInicial = estadia.DataDaEntrada;
                    var dataFinal = estadia.DataDaSaida.HasValue ? estadia.DataDaSaida.GetValueOrDefault() : DataFinal;
                    var cotacoes = custos[estadia.IdCentroDeCusto].Where(c => c.Data >= dataInicial && c.Data <= dataFinal).ToList();

                    if (!cotacoes.Any())
                        continue;

                    estadia.CustoComRacoes = cotacoes.Sum(c => c.Valor);
                }
            }
        }

        /// <summary>
        /// Gives each stay a per-head share of its center's monthly costs for every month from its
        /// entry month to its exit month inclusive, or to today if it is open. The divisor is that
        /// center's animal count for the month.
        /// </summary>
        private void carregaOutrosCustos(List<Animal> animais, Dictionary<int, ContagemDeAnimaisPorCentroDeCusto> centros, IEnumerable<Custo> custos)
        {
            foreach (var custo in custos)
            {
                System.Diagnostics.Debug.WriteLine(string.Format("{0};{1}{2:00};{3}", custo.IdCentroDeCusto, custo.Ano, custo.Mes, custo.CustoFixo));
            }

            // ToLookup enumerates the costs into memory, so each stay's loop works on in-memory
            // groups.
            var lookupCustos = custos.ToLookup(c => c.IdCentroDeCusto);

            foreach (var animal in animais)
            {
                foreach (var estadia in animal.Estadias)
                {
                    var dataInicial = estadia.DataDaEntrada;
                    var dataFinal = !estadia.DataDaSaida.HasValue ? DateTime.Today : estadia.DataDaSaida.Value;

                    var custosDoCentro = lookupCustos[estadia.IdCentroDeCusto];

                    foreach (var custo in custosDoCentro)
                    {
                        // Skips months before the entry month and, below, months after the exit
                        // month, comparing year first and then month.
                        if (custo.Ano < dataInicial.Year || (custo.Ano == dataInicial.Year && custo.Mes < dataInicial.Month))
                            continue;
                        if (custo.Ano > dataFinal.Year || (custo.Ano == dataFinal.Year && custo.Mes > dataFinal.Month))
                            continue;

                        centros.TryGetValue(custo.IdCentroDeCusto, out ContagemDeAnimaisPorCentroDeCusto centro);
                        if (centro == null)
                            continue;

                        var anoEMes = string.Format("{0}{1:00}", custo.Ano, custo.Mes).ToInt();
                        centro.Meses.TryGetValue(anoEMes, out MesDeCompetencia mes);

                        // A month outside the period table, or with no counted animals, is
                        // skipped, which also avoids dividing by zero.
                        if (mes == null || mes.NumeroDeAnimais == 0)
                            continue;

                        // Variable cost is rounded to 2 decimals per month and fixed cost to whole
                        // units, both with decimal.Round's default to-even midpoint rule. E.g.
                        // 1000 over 3 animals adds 333.33 variable or 333 fixed.
                        estadia.CustoVariavel += decimal.Round(custo.CustoVariavel / mes.NumeroDeAnimais, 2);
                        estadia.CustoFixo += decimal.Round(custo.CustoFixo / mes.NumeroDeAnimais);
                    }
                }
            }
        }

        /// <summary>
        /// Produces one report item per animal that has at least one stay. Entry data comes from
        /// the first stay, and exit, location and last-weight data come from the last stay.
        /// </summary>
        private void carregaDesempenhos(List<Animal> animais)
        {
            foreach (var animal in animais)
            {
                if (!animal.Estadias.Any())
                    continue;

                var entrada = animal.Estadias.First();
                var saida = animal.Estadias.Last();
                var valorFrete = animal.Estadias.Sum(e => e.ValorFrete);
                var valorComissao = animal.Estadias.Sum(e => e.ValorComissao);

                // Allocated variable cost minus entry value, freight, commission, vaccines and
                // feed, floored at zero in the item. E.g. 500 - 300 - 20 - 10 - 50 - 100 gives 20.
                // With 400 allocated instead, the result is -80 and the item reports 0.
                var custoVariavel = animal.Estadias.Sum(e => e.CustoVariavel) -
                    entrada.ValorDeEntrada -
                    valorFrete - valorComissao -
                    animal.ValorVacinasEMedicamentos -
                    animal.Estadias.Sum(e => e.CustoComRacoes);

                var item = new DesempenhoPorAnimalDTO.Item
                {
                    Categoria = animal.Categoria,
                    Codigo = animal.Codigo,
                    Codigo2 = animal.Codigo2,
                    Codigo3 = animal.Codigo3,
                    ConsumoDeRacao = animal.Estadias.Sum(e => e.ConsumoDeRacao),
                    DataDaEntrada = entrada.DataDaEntrada,
                    DataDaSaida = saida.DataDaSaida,
                    DataDaUltimaPesagem = saida.DataDaUltimaPesagem,
                    IdAnimal = animal.IdAnimal,
                    IdCentroDeCusto = saida.IdCentroDeCusto,
                    NomeDaEmpresa = saida.NomeDaEmpresa,
                    NomeDaRaca = animal.NomeDaRaca,
                    NomeDoLocal = saida.NomeDoLocal,
                    PesoCarcaca = saida.PesoCarcaca,
                    PesoDeEntrada = entrada.PesoDeEntrada,
                    PesoDeSaida = saida.PesoDeSaida,
                    Procedencia = animal.Procedencia,
                    RendimentoCarcaca = saida.RendimentoCarcaca,
                    TipoDeSaida = saida.TipoDeSaida,
                    UltimoPeso = saida.UltimoPeso,
                    ValorDeEntrada = entrada.ValorDeEntrada,
                    ValorDeSaida = saida.ValorDeSaida,
                    ValorFrete = valorFrete,
                    ValorComissao = valorComissao,
                    ValorVacinasEMedicamentos = animal.ValorVacinasEMedicamentos,
                    ValorRacoes = animal.Estadias.Sum(e => e.CustoComRacoes),
                    CustoVariavel = custoVariavel > decimal.Zero ? custoVariavel : decimal.Zero,
                    CustoFixo = animal.Estadias.Sum(e => e.CustoFixo)
                };

                // Appended to the shared result, in the order the animals were built.
                Desempenho.Itens.Add(item);
            }
        }
    }
}
