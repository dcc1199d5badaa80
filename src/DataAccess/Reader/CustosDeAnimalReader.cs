/*
 * Builds a cost report for one animal: its movements become dated items, and costs of the places
 * where it stayed are spread onto it per day. Consulta first loads the raw data (animal,
 * movements, ration costs, yearly ledger costs per cost center, herd counts). It then derives
 * stays from the movements and competence years from the earliest stay. Finally it runs the
 * carrega steps, which append items to the shared relatorio field. The order matters:
 * carregaContagemDeAnimais writes animal counts into the year objects that carregaOutrosCustos
 * reads, and carregaOutrosCustos nets out items added before it.
 */
using Constants.VO;
using DataTransfer.DTO;
using Domain.interfaces;
using Domain.Pecuaria;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class CustosDeAnimalReader : BasicReader
    {
        /// <summary>
        /// recuperaAnimal uses this to look up the animal, and the animal then keeps this same
        /// instance in its Repositorio property.
        /// </summary>
        private readonly IRepositorio repositorio = new Context.Repositorio();
        /// <summary>
        /// Every carrega step adds to this one report, which lives as long as the reader. A second
        /// Consulta on the same instance adds its items to those of the first.
        /// </summary>
        private readonly CustosDeAnimalDTO relatorio = new CustosDeAnimalDTO { Itens = new List<CustosDeAnimalDTO.Item>() };

        public CustosDeAnimalDTO Consulta(int idAnimal)
        {
            var animal = recuperaAnimal(idAnimal);

            // Materialized once because both carregaEstadias and carregaMovimentos enumerate the
            // movements.
            var movimentos = recuperaMovimentos(idAnimal).ToList();
            var estadias = carregaEstadias(movimentos).ToList();
            var custosRacoes = recuperaCustosRacoes().ToList();
            var anos = carregaAnosDeCompetencia(estadias);
            // Deferred query that runs only when carregaOutrosCustos builds its lookup. The year
            // range is fixed by anos.
            var custos = recuperaOutrosCustos(anos);
            var contagemDeAnimais = recuperaContagemDeAnimais();

            carregaAnimal(animal);
            carregaMovimentos(movimentos);
            carregaVacinasEMedicamentos(this.recuperaCustosVacinasEMedicamentos(idAnimal));
            carregaCustosRacoes(estadias, custosRacoes);
            carregaContagemDeAnimais(anos, contagemDeAnimais);
            carregaOutrosCustos(estadias, anos, custos);
            // OrderBy is stable, so items that share a date keep the order they were added:
            // movements, vaccines and medicines, rations, then other costs.
            relatorio.Itens = relatorio.Itens.OrderBy(i => i.Data).ToList();

            return relatorio;
        }

        private AnimalBO recuperaAnimal(int idAnimal)
        {
            var animal = repositorio.Animais.Consulta(idAnimal);

            if (animal == null)
                throw new Exception("Animal não encontrado!");

            animal.Repositorio = this.repositorio;

            return animal;
        }

        /// <summary>
        /// Splits the span from the earliest stay entry up to today into calendar years and counts
        /// each year's days inside that span. Example: a first entry on 2023-12-30 with today
        /// 2024-01-02 gives 2023 with 2 days and 2024 with 2 days. With no stays, Min throws. If
        /// the first entry is after today, the single year keeps 0 days.
        /// </summary>
        private List<AnoDeCompetencia> carregaAnosDeCompetencia(IEnumerable<Estadia> estadias)
        {
            var dataInicial = estadias.Min(e => e.DataDaEntrada);
            var dataFinal = DateTime.Today;

            var data = dataInicial;
            var anoDeCompetencia = new AnoDeCompetencia { Ano = dataInicial.Year };
            var anosDeCompetencia = new List<AnoDeCompetencia> { anoDeCompetencia };

            for (; data <= dataFinal; data = data.AddDays(1))
            {
                // The start date already owns the first year, so a start on 1 January must not
                // open a second entry for the same year.
                if (data.Month == 1 && data.Day == 1 && data != dataInicial)
                {
                    anoDeCompetencia = new AnoDeCompetencia { Ano = data.Year };
                    anosDeCompetencia.Add(anoDeCompetencia);
                }

                anoDeCompetencia.NumeroDeDias++;
            }

            return anosDeCompetencia;
        }

        /// <summary>
        /// Groups ledger entries that carry a cost center by cost center and calendar year, within
        /// the years spanned by anos. An entry counts toward CustoVariavel or CustoFixo according
        /// to its account's GrupoDeOrcamentoAgricola. Entries of any other group add 0 to both.
        /// </summary>
        private IQueryable<Custo> recuperaOutrosCustos(IEnumerable<AnoDeCompetencia> anos)
        {
            var menorAno = anos.Min(a => a.Ano);
            var maiorAno = anos.Max(a => a.Ano);

            return (
                from partida in Db.GetTable<Domain.entity.PartidaContabil>()
                join conta in Db.GetTable<Entity.ContaContabilEntity>() on partida.IdContaContabil equals conta.Id
                where
                    partida.DataReferencia.Year >= menorAno &&
                    partida.DataReferencia.Year <= maiorAno &&
                    partida.IdCentroDeCusto != null
                group new { partida, conta } by new { partida.IdCentroDeCusto, partida.DataReferencia.Year } into grupo
                select new Custo
                {
                    // Value cannot fail here because the where clause drops entries without a cost
                    // center.
                    IdCentroDeCusto = grupo.Key.IdCentroDeCusto.Value,
                    Ano = grupo.Key.Year,
                    CustoVariavel = grupo.Sum(p => p.conta.GrupoDeOrcamentoAgricola == "CUSTOS VARIAVEIS" ? p.partida.Valor : 0),
                    CustoFixo = grupo.Sum(p => p.conta.GrupoDeOrcamentoAgricola == "CUSTOS FIXOS" ? p.partida.Valor : 0)
                }
                );
        }

        /// <summary>
        /// Sets each year's NumeroDeAnimais to the sum of every count whose inclusive
        /// AnoInicial..AnoFinal range covers that year, so overlapping ranges add up. A year with
        /// no covering count keeps 0, and carregaOutrosCustos then skips it.
        /// </summary>
        private void carregaContagemDeAnimais(IEnumerable<AnoDeCompetencia> anos, IEnumerable<ContagemDeAnimais> queryContagemDeAnimais)
        {
            // Materialized once so the query is not re-run for every year.
            var contagemDeAnimais = queryContagemDeAnimais.ToList();

            foreach (var ano in anos)
            {
                // O intervalo de contagem acessado para o ano atual será aquele cujo valor de
                // AnoInicial seja menor ou igual ao ano atual e o valor de AnoFinal seja maior ou
                // igual a ele.

                var contagensDoAno = contagemDeAnimais
                    .Where(c => c.AnoInicial <= ano.Ano && c.AnoFinal >= ano.Ano)
                    .ToList();

                if (!contagensDoAno.Any())
                    continue;

                ano.NumeroDeAnimais = contagensDoAno.Sum(c => c.NumeroDeAnimais);
            }
        }

        private void carregaAnimal(AnimalBO animal)
        {
            relatorio.CategoriaDoAnimal = animal.Categoria;
            relatorio.CodigoDoAnimal = animal.Codigo;
            relatorio.IdAnimal = animal.Id;
            relatorio.ProcedenciaDoAnimal = animal.Procedencia;
            relatorio.RacaDoAnimal = animal.Raca.Nome;
        }

        /// <summary>
        /// Pairs movements into stays in the order they arrive: each Entrada opens a new stay, and
        /// each Saída sets the exit date of the latest stay. A later Saída overwrites an earlier
        /// exit, and a Saída before any Entrada is ignored. Other natures are skipped. Nothing is
        /// sorted here, so the method relies on movements arriving in date order.
        /// </summary>
        private List<Estadia> carregaEstadias(IEnumerable<Movimento> movimentos)
        {
            var estadias = new List<Estadia>();
            Estadia estadia = null;

            foreach (var movimento in movimentos)
            {
                switch (movimento.Natureza)
                {
                    case "Entrada":
                        estadia = new Estadia
                        {
                            DataDaEntrada = movimento.Data,
                            IdCentroDeCusto = movimento.IdCentroDeCusto,
                            NomeDoLocal = movimento.NomeDoLocal
                        };
                        estadias.Add(estadia);
                        break;
                    case "Saída":
                        if (estadia == null)
                            break;

                        estadia.DataDaSaida = movimento.Data;
                        break;
                }
            }

            return estadias;
        }

        /// <summary>
        /// Sorts a copy by date and then by Natureza, so on a shared date 'Entrada' comes before
        /// 'Saída' and the first item is the earliest entry. That first movement is itemized with
        /// its own Valor. Every movement, the first included, then adds separate items for positive
        /// freight and commission.
        /// </summary>
        private void carregaMovimentos(IEnumerable<Movimento> movimentos)
        {
            movimentos = movimentos
                .OrderBy(m => m.Data)
                .ThenBy(m => m.TipoDeMovimento.Natureza)
                .ToList();

            if (!movimentos.Any())
                throw new Exception("As movimentações do animal não foram encontradas!");

            // Busca do movimento de primeira entrada. De acordo com a ordenação aplicada, o primeiro
            // elemento será sempre o que procuramos
            var primeiroMovimento = movimentos.FirstOrDefault();
            var item = new CustosDeAnimalDTO.Item
            {
                Data = primeiroMovimento.Data,
                Historico = primeiroMovimento.TipoDeMovimento.Nome.ToUpper(),
                IdTipoDeMovimento = primeiroMovimento.IdTipoDeMovimento,
                NomeDoLocal = primeiroMovimento.NomeDoLocal,
                Valor = primeiroMovimento.Valor
            };

            relatorio.Itens.Add(item);

            foreach (var movimento in movimentos)
            {
                // A null ValorFrete fails the lifted > 0 comparison, so both null and zero freight
                // add no item.
                if (movimento.ValorFrete > 0 && movimento.ValorFrete != null)
                {
                    item = new CustosDeAnimalDTO.Item
                    {
                        Data = movimento.Data,
                        Historico = "FRETE " + movimento.TipoDeMovimento.Nome.ToUpper(),
                        IdTipoDeMovimento = movimento.IdTipoDeMovimento,
                        NomeDoLocal = movimento.NomeDoLocal,
                        Valor = movimento.ValorFrete.Value
                    };

                    relatorio.Itens.Add(item);
                }

                if (movimento.ValorComissao > 0 && movimento.ValorComissao != null)
                {
                    item = new CustosDeAnimalDTO.Item
                    {
                        Data = movimento.Data,
                        Historico = "COMISSÃO " + movimento.TipoDeMovimento.Nome.ToUpper(),
                        IdTipoDeMovimento = movimento.IdTipoDeMovimento,
                        NomeDoLocal = movimento.NomeDoLocal,
                        Valor = movimento.ValorComissao.Value
                    };

                    relatorio.Itens.Add(item);
                }
            }
        }

        /// <summary>
        /// These items must be added before carregaOutrosCustos runs, so that they are netted out
        /// of the variable cost.
        /// </summary>
        private void carregaVacinasEMedicamentos(IEnumerable<CustosDeAnimalDTO.Item> vacinasEMedicamentos)
        {
            relatorio.Itens.AddRange(vacinasEMedicamentos.ToList());
        }

        /// <summary>
        /// For each stay, sums the ration costs of its cost center dated inside the inclusive range
        /// from entry to exit (today while the stay is open). It adds one item dated at the end of
        /// the stay. A cost center missing from the lookup yields an empty sequence, so that stay
        /// adds nothing.
        /// </summary>
        private void carregaCustosRacoes(IEnumerable<Estadia> estadias, IEnumerable<CustoRacoes> custosRacoes)
        {
            var custosRacoesPorCentroDeCusto = custosRacoes.ToLookup(c => c.IdCentroDeCusto);

            foreach (var estadia in estadias)
            {
                var dataInicial = estadia.DataDaEntrada;
                var dataFinal = estadia.DataDaSaida == null ? DateTime.Today : estadia.DataDaSaida.Value;

                var custosRacoesDaEstadia = custosRacoesPorCentroDeCusto[estadia.IdCentroDeCusto];
                var custosRacoesNoPeriodo = custosRacoesDaEstadia.Where(c => c.Data >= dataInicial && c.Data <= dataFinal).ToList();
                if (!custosRacoesNoPeriodo.Any())
                    continue;

                var item = new CustosDeAnimalDTO.Item
                {
                    Data = dataFinal,
                    Historico = $"CONSUMO DE RAÇÕES E SUPLEMENTOS DE {dataInicial:dd/MM/yyyy} A {dataFinal:dd/MM/yyyy}",
                    IdTipoDeMovimento = TipoDeMovimentoDeRebanhoVO.OutrasEntradas.Id,
                    NomeDoLocal = estadia.NomeDoLocal,
                    Valor = custosRacoesNoPeriodo.Sum(c => c.Valor)
                };

                relatorio.Itens.Add(item);
            }
        }

        /// <summary>
        /// Spreads each cost center's yearly costs over the stay. Per year, cost / NumeroDeDias /
        /// NumeroDeAnimais gives a daily share per animal, which is multiplied by the stay's days
        /// in that year and rounded to 2 decimals. Example: 36500 over 365 counted days and 100
        /// animals is 1.00 per day, so 30 days give 30.00. NumeroDeDias counts only days from the
        /// first entry up to today, so partial years divide by fewer days.
        /// </summary>
        private void carregaOutrosCustos(IEnumerable<Estadia> estadias, IEnumerable<AnoDeCompetencia> anos, IEnumerable<Custo> custos)
        {
            var anosPorAno = anos.ToDictionary(a => a.Ano);
            var custosPorCentroDeCusto = custos.ToLookup(c => c.IdCentroDeCusto);
            // Snapshot taken before this method adds anything, so the netting below subtracts only
            // items from earlier steps and never the other-cost items of previous stays.
            var itensJaLancados = relatorio.Itens.ToList();

            foreach (var estadia in estadias)
            {
                var dataInicial = estadia.DataDaEntrada;
                var dataFinal = estadia.DataDaSaida == null ? DateTime.Today : estadia.DataDaSaida.Value;

                var custosDaEstadia = custosPorCentroDeCusto[estadia.IdCentroDeCusto]
                    .Where(c => c.Ano >= dataInicial.Year && c.Ano <= dataFinal.Year)
                    .ToList();

                decimal custoVariavel = 0;
                decimal custoFixo = 0;

                foreach (var custoDoAno in custosDaEstadia)
                {
                    var ano = anosPorAno.ContainsKey(custoDoAno.Ano) ? anosPorAno[custoDoAno.Ano] : null;

                    // Skipping zero counts here keeps the decimal divisions below from dividing by
                    // zero.
                    if (ano == null || ano.NumeroDeAnimais == 0 || ano.NumeroDeDias == 0)
                        continue;

                    var numeroDeDias = quantidadeDeDias(dataInicial, dataFinal, ano.Ano);

                    if (numeroDeDias == 0)
                        continue;

                    var custoUnitarioVariavelPorDia = custoDoAno.CustoVariavel / ano.NumeroDeDias;
                    var custoUnitarioVariavelPorAnimal = custoUnitarioVariavelPorDia / ano.NumeroDeAnimais;
                    var custoVariavelCalculado = Math.Round(custoUnitarioVariavelPorAnimal * numeroDeDias, 2);

                    var custoUnitarioFixoPorDia = custoDoAno.CustoFixo / ano.NumeroDeDias;
                    var custoUnitarioFixoPorAnimal = custoUnitarioFixoPorDia / ano.NumeroDeAnimais;
                    var custoFixoCalculado = Math.Round(custoUnitarioFixoPorAnimal * numeroDeDias, 2);

                    custoVariavel += custoVariavelCalculado;
                    custoFixo += custoFixoCalculado;
                }

                // Every earlier item at the same place dated inside the stay is subtracted from
                // the variable share, and only a positive remainder becomes an item. The fixed
                // share is not reduced.
                custoVariavel -= itensJaLancados.Where(i => i.NomeDoLocal == estadia.NomeDoLocal && i.Data >= dataInicial && i.Data <= dataFinal).Sum(i => i.Valor);

                if (custoVariavel > 0)
                {
                    var item = new CustosDeAnimalDTO.Item
                    {
                        Data = dataFinal,
                        Historico = $"OUTROS CUSTOS VARIÁVEIS DE {dataInicial:dd/MM/yyyy} A {dataFinal:dd/MM/yyyy}",
                        IdTipoDeMovimento = TipoDeMovimentoDeRebanhoVO.OutrasEntradas.Id,
                        NomeDoLocal = estadia.NomeDoLocal,
                        Valor = custoVariavel
                    };

                    relatorio.Itens.Add(item);
                }

                if (custoFixo > 0)
                {
                    var item = new CustosDeAnimalDTO.Item
                    {
                        Data = dataFinal,
                        Historico = $"CUSTOS FIXOS DE {dataInicial:dd/MM/yyyy} A {dataFinal:dd/MM/yyyy}",
                        IdTipoDeMovimento = TipoDeMovimentoDeRebanhoVO.OutrasEntradas.Id,
                        NomeDoLocal = estadia.NomeDoLocal,
                        Valor = custoFixo
                    };

                    relatorio.Itens.Add(item);
                }
            }
        }

        /// <summary>
        /// Counts the days of the inclusive range dataInicial..dataFinal that fall in year ano,
        /// clipping the ends to 1 January and 31 December. Example: 2023-11-15 to 2024-02-10 gives
        /// 47 for 2023 and 41 for 2024. A year outside the range gives 0. The int cast truncates,
        /// so a time-of-day part can drop a partial day.
        /// </summary>
        internal static int quantidadeDeDias(DateTime dataInicial, DateTime dataFinal, int ano)
        {
            if (dataInicial.Year > ano || dataFinal.Year < ano)
                return 0;

            var dataInicialNoAno = dataInicial.Year == ano ? dataInicial : new DateTime(ano, 1, 1);
            var dataFinalNoAno = dataFinal.Year == ano ? dataFinal : new DateTime(ano, 12, 31);

            return (int)(dataFinalNoAno - dataInicialNoAno).TotalDays + 1;
        }

        private class Movimento
        {
            public string NomeDoLocal { get; set; }
            public DateTime Data { get; set; }
            public decimal Valor { get; set; }
            public decimal? ValorFrete { get; set; }
            public decimal? ValorComissao { get; set; }
            public int IdCentroDeCusto { get; set; }
            public int IdTipoDeMovimento { get; set; }
            /// <summary>
            /// Both properties resolve the type from IdTipoDeMovimento on every read.
            /// carregaEstadias compares Natureza with 'Entrada' and 'Saída'.
            /// </summary>
            public TipoDeMovimentoDeRebanhoVO TipoDeMovimento { get => TipoDeMovimentoDeRebanhoVO.Tipo(IdTipoDeMovimento); }
            public string Natureza { get => TipoDeMovimentoDeRebanhoVO.Tipo(IdTipoDeMovimento).Natureza; }
        }

        private class Estadia
        {
            public string NomeDoLocal { get; set; }
            public DateTime DataDaEntrada { get; set; }
            /// <summary>
            /// Null while the animal is still at the place; the cost steps then use today as the
            /// end date.
            /// </summary>
            public DateTime? DataDaSaida { get; set; }
            public int IdCentroDeCusto { get; set; }
        }

        private class CustoRacoes
        {
            public int IdCentroDeCusto { get; set; }
            public DateTime Data { get; set; }
            public decimal Valor { get; set; }
        }

        /// <summary>
        /// One row per cost center and year, as built by recuperaOutrosCustos.
        /// </summary>
        private class Custo
        {
            public int IdCentroDeCusto { get; set; }
            public int Ano { get; set; }
            public decimal CustoVariavel { get; set; }
            public decimal CustoFixo { get; set; }
        }

        /// <summary>
        /// carregaAnosDeCompetencia fills NumeroDeDias and carregaContagemDeAnimais fills
        /// NumeroDeAnimais. If either is 0, carregaOutrosCustos skips the year.
        /// </summary>
        private class AnoDeCompetencia
        {
            public int Ano { get; set; }
            public int NumeroDeDias { get; set; }
            public int NumeroDeAnimais { get; set; }
        }

        /// <summary>
        /// AnoInicial and AnoFinal bound an inclusive range of years, and overlapping ranges are
        /// summed per year.
        /// </summary>
        private class ContagemDeAnimais
        {
            public int AnoInicial { get; set; }
            public int AnoFinal { get; set; }
            public int NumeroDeAnimais { get; set; }
        }
    }
}
