/*
 * Seeds fixed assets with their depreciation and maintenance movements, crop fields with plots,
 * and input application sheets, then checks the readers over them. Two static helpers serve the
 * other test classes too: Empresa seeds a company, and SemCaches runs a reader with the shared
 * cache's company, account, year, item and storage lists cleared before and after. Readers whose
 * results hang on newly seeded companies, years or items are run through SemCaches, so the cache
 * never holds lists from before the seeding or leaves them to later tests.
 */
using System;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.entity;
using Xunit;

namespace Tests.ReadersDN
{
    /// <summary>Readers D to N over fixed assets (depreciations, maintenances) and crop fields (lists, tree, edition).</summary>
    [Collection("Database")]
    public class AtivosELavourasTests
    {
        /// <summary>
        /// Shared through the "Database" collection; each test builds its Work from it.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public AtivosELavourasTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>A company of the test's own (the database starts without one).</summary>
        internal static int Empresa(Work w) => w.Seed(new EmpresaEntity { Nome = "DN Empresa", RazaoSocial = "DN Empresa", CnpjCpf = "98700000000100" }).Id;

        /// <summary>Runs the reader with the caches of companies, accounts, bank accounts, years and parameters reloaded (they hold what was seeded) and drops them after.</summary>
        internal static T SemCaches<T>(Work w, Func<T> leitura)
        {
            // The cache object is taken once and its lists are set to null; the reader is left to
            // fill them again from the database.
            var caches = CacheProvider.RecuperaCache(w.Db.Connection.Database);
            void limpa() { caches.Empresas = null; caches.ContasContabeis = null; caches.ParametrosDeSistema = null; caches.ContasCorrentes = null; caches.AnosAgricolas = null; caches.ItensDeEstoque = null; caches.LocaisDeArmazenagem = null; }
            limpa();
            // The finally clears the lists a second time even if the reader throws, so lists
            // holding this test's seeded rows are not left for other tests.
            try { return leitura(); } finally { limpa(); }
        }

        /// <summary>
        /// Each asset is a fleet item of acquisition value 1000 over 10 of useful life, with
        /// category, account and unit id 1; code and fleet code are the same, so filters on either
        /// find it.
        /// </summary>
        private static ItemDeImobilizadoEntity Ativo(Work w, int empresa, string codigo) => w.Seed(new ItemDeImobilizadoEntity { IdEmpresa = empresa, IdCategoria = 1, Codigo = codigo, CodigoDeFrota = codigo, Descricao = "DN " + codigo, DataDeAquisicao = new DateTime(2020, 1, 1), IdContaContabil = 1, IdUnidadeDeMedida = 1, Quantidade = 1, Ativo = true, ValorDeAquisicao = 1000m, VidaUtil = 10 });

        [Fact]
        public void DepreciacoesDoMesComAcumuladoAteAReferencia()
        {
            using (var w = new Work(fixture))
            {
                var empresa = Empresa(w);
                var b = Ativo(w, empresa, "DNB");
                var a = Ativo(w, empresa, "DNA");
                // Every movement is dated the 28th of the given 2024 month; type 1 is the default,
                // and the type 2 movement below is kept out of the asserted values.
                void movimento(ItemDeImobilizadoEntity i, int mes, decimal valor, int tipo = 1) => w.Seed(new MovimentoDeImobilizadoEntity { IdItem = i.Id, IdTipo = tipo, IdUsuario = 1, DataDeReferencia = new DateTime(2024, mes, 28), DataDoMovimento = new DateTime(2024, mes, 28), Valor = valor });
                movimento(a, 1, 10m);
                movimento(a, 2, 12m);
                movimento(b, 2, 30m);
                // Asset b also gets 500 of type 2 in February, which appears in neither of b's
                // asserted values.
                movimento(b, 2, 500m, 2);
                // A March movement falls after the February reference date, so a's accumulated
                // value stops at 10 + 12.
                movimento(a, 3, 99m);

                var itens = SemCaches(w, () => new DepreciacoesReader().ListaDepreciacoes(new FiltroDepreciacoesDTO { DataDeReferencia = new DateTime(2024, 2, 28) }).Itens);
                // DNA comes first though DNB was seeded first, so the rows are expected in code
                // order.
                Assert.Equal(new[] { "DNA", "DNB" }, itens.Where(i => i.Codigo.StartsWith("DN")).Select(i => i.Codigo));
                // Only the reference month counts here: 12 for a, 30 for b.
                Assert.Equal(new[] { 12m, 30m }, itens.Where(i => i.Codigo.StartsWith("DN")).Select(i => i.ValorContabilizado));
                // The accumulated value adds the earlier months up to the reference: 10 + 12 = 22
                // for a, 30 for b.
                Assert.Equal(new[] { 22m, 30m }, itens.Where(i => i.Codigo.StartsWith("DN")).Select(i => i.ValorContabilizadoAcumulado));
            }
        }

        [Fact]
        public void ManutencoesDoAtivoNoPeriodoEDetalhesDoAno()
        {
            using (var w = new Work(fixture))
            {
                var empresa = Empresa(w);
                var trator = Ativo(w, empresa, "DNT");
                var outro = Ativo(w, empresa, "DNO");
                void manutencao(ItemDeImobilizadoEntity i, int ano, int dia, decimal valor)
                {
                    var m = w.Seed(new ManutencaoDeAtivoFixoEntity { Tipo = "Corretiva", IdItemDeImobilizado = i.Id, DataReferencia = new DateTime(2024, 5, dia), Notas = "", IdAnoAgricola = ano });
                    w.Seed(new ItemDeManutencaoDeAtivoFixoEntity { IdManutencao = m.Id, Descricao = "Peça", Quantidade = 1, Valor = valor });
                }
                // Agricultural year 1, May 20, 200.
                manutencao(trator, 1, 20, 200m);
                manutencao(trator, 1, 2, 50m);
                // May 28 is after the period's final date of May 25, so this maintenance appears
                // in neither result.
                manutencao(trator, 1, 28, 70m);
                // Year 2: inside the period, so it shows in the list, but not in the year 1
                // details.
                manutencao(trator, 2, 15, 900m);
                manutencao(outro, 1, 12, 800m);
                var periodo = new BasicPeriodoDTO { DataInicial = new DateTime(2024, 5, 1), DataFinal = new DateTime(2024, 5, 25) };

                var lista = SemCaches(w, () => new ManutencoesDeAtivoFixoReader().ListaManutencoes(periodo)).Manutencoes.Where(m => m.CodigoDeFrota.StartsWith("DN"));
                // By date: trator on the 2nd, outro on the 12th, trator on the 15th (year 2) and
                // on the 20th.
                Assert.Equal(new[] { trator.Id, outro.Id, trator.Id, trator.Id }, lista.OrderBy(m => m.DataReferencia).Select(m => m.IdItemDeImobilizado));
                // Even with this flag on, the details below still leave out the 28th.
                periodo.ConsiderarDataFinal = true;
                var itens = SemCaches(w, () => new DetalhesDasManutencoesDoAtivoFixoReader().Consulta(trator.Id, periodo, 1)).Itens;
                // Only year 1 maintenances of the tractor inside the period: 50 on the 2nd, then
                // 200 on the 20th.
                Assert.Equal(new decimal?[] { 50m, 200m }, itens.Select(i => i.ValorLiquido));
            }
        }

        [Fact]
        public void LavourasDoAnoPorTalhaoEmArvoreEEdicao()
        {
            using (var w = new Work(fixture))
            {
                var ano = w.Seed(new AnoAgricolaEntity { AnoFormatado = "2031/2032", DataInicial = new DateTime(2031, 7, 1), DataFinal = new DateTime(2032, 6, 30) });
                var fazenda = w.Seed(new Fazenda { Nome = "DN Fazenda", Ativa = 1, IdEmpresa = Empresa(w) });
                var soja = w.Seed(new CulturaEntity { Nome = "DN Soja", Ativo = true });
                var milho = w.Seed(new CulturaEntity { Nome = "DN Milho", Ativo = true });
                var centro = w.Seed(new CentroDeCusto { Nome = "DN Talhões", Ativo = true });
                Lavoura lavoura(CulturaEntity c, string talhao, string safra, decimal area, decimal producao) => w.Seed(new Lavoura { IdAnoAgricola = ano.Id, IdFazenda = fazenda.Id, IdCultura = c.Id, IdCentroDeCusto = centro.Id, Safra = safra, Area = area, Producao = producao, IdTalhao = w.Seed(new Talhao { Codigo = talhao, IdFazenda = fazenda.Id }).Id });
                // T2 is seeded before T1, but the list below puts T1 first, so it is not in
                // insertion order.
                var t2 = lavoura(soja, "T2", "VERAO", 30m, 100m);
                var t1 = lavoura(milho, "T1", "VERAO", 40m, 0m);
                // An INVERNO field is left out of the VERAO list.
                lavoura(soja, "T3", "INVERNO", 3m, 9m);

                Assert.Equal(new[] { t1.Id, t2.Id }, new LavourasReader().ListaLavouras(ano.Id, "VERAO").Select(l => l.IdLavoura));
                var arvores = SemCaches(w, () => new LavourasTreeReader().Consulta(ano.Id));
                // The first tree holds one node whose children name the VERAO crops, Milho before
                // Soja.
                Assert.Equal(new[] { "DN Milho", "DN Soja" }, arvores[0].Nodes.Single().Nodes.Select(n => n.Nome));
                // The second tree's second node leads to one node whose children are soja's plots
                // T2 and T3.
                Assert.Equal(new[] { "T2", "T3" }, arvores[1].Nodes[1].Nodes.Single().Nodes.Select(n => n.Nome));
                var edita = SemCaches(w, () => new EditaLavouraReader().Consulta(t2.Id)).Lavoura;
                // Production over area: 100 / 30 = 3.333…, expected as 3.33.
                Assert.Equal(3.33m, edita.ProdutividadeEfetiva);
                // No production gives 0, not a division error.
                Assert.Equal(0m, new EditaLavouraReader().Consulta(t1.Id).Lavoura.ProdutividadeEfetiva);
                // An id with no seeded field gives null, not an empty object.
                Assert.Null(new EditaLavouraReader().Consulta(t1.Id + 1000));
            }
        }

        [Fact]
        public void FichasDeAplicacaoDosLocaisPermitidosComAplicacoesEAutoresRecentes()
        {
            using (var w = new Work(fixture))
            {
                var fazenda = w.Seed(new Fazenda { Nome = "DN Fichas", Ativa = 1, IdEmpresa = Empresa(w) });
                LocalDeArmazenagemEntity local(string nome) => w.Seed(new LocalDeArmazenagemEntity { Nome = nome, IdEmpresa = fazenda.IdEmpresa, ArmazenaInsumos = true });
                var deposito = local("DN Deposito");
                var alheio = local("DN Alheio");
                // Only the deposit is granted to the Work's user, so sheets of the other place
                // stay out of ListaFichas.
                w.Seed(new PermissaoDeLocalDeArmazenagemEntity { IdLocalDeArmazenagem = deposito.Id, IdUsuario = w.Db.IdUsuario });
                // The application date counts back from today, so the age of each sheet in days is
                // fixed whatever day the test runs.
                FichaDeAplicacaoDeInsumosEntity ficha(LocalDeArmazenagemEntity l, int dias, string autor, int ano = 987501) => w.Seed(new FichaDeAplicacaoDeInsumosEntity { IdAnoAgricola = ano, IdFazenda = fazenda.Id, IdLocalDeArmazenagem = l.Id, DataDaAplicacao = DateTime.Today.AddDays(-dias), NomeDoAutor = autor });
                var recente = ficha(deposito, 2, "Zeca");
                var antiga = ficha(deposito, 30, "Ana");
                ficha(alheio, 5, "Beto");
                // 400 days old: still listed for the year, but its author does not appear among
                // the authors below.
                var velha = ficha(deposito, 400, "Velho");
                // Another year, so it is not listed for year 987501.
                ficha(deposito, 1, "Ana", 987502);
                // The area is half the quantity, so at dose 2 the area times the dose equals the
                // total quantity.
                void aplica(FichaDeAplicacaoDeInsumosEntity f, decimal quantidade) => w.Seed(new AplicacaoDeInsumoEntity { Uid = Guid.NewGuid(), IdFicha = f.Id, IdItemDeEstoque = 1, IdLavoura = 1, Dose = 2m, Area = quantidade / 2, QuantidadeTotal = quantidade });
                aplica(recente, 40m);
                aplica(recente, 10m);
                aplica(antiga, 6m);

                var reader = new FichaDeAplicacaoDeInsumosReader();
                // Oldest first: 400, 30 and 2 days back; the unpermitted place's sheet and the
                // other year's are left out.
                Assert.Equal(new[] { velha.Id, antiga.Id, recente.Id }, reader.ListaFichas(987501, fazenda.Id).Select(f => f.Id));
                var fichas = reader.Lista(new[] { 987501 }, new[] { fazenda.Id });
                // 40 + 10 on the recent sheet.
                Assert.Equal(50m, fichas.Single(f => f.Id == recente.Id).Aplicacoes.Sum(a => a.QuantidadeTotal));
                // Ana appears once though she wrote two sheets, Beto is included though his
                // sheet's place is not granted, and Velho's 400-day-old sheet adds no name.
                Assert.Equal(new[] { "Ana", "Beto", "Zeca" }, SemCaches(w, () => reader.ListaAutores()));
            }
        }
    }
}
