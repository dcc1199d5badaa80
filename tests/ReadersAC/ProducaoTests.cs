/*
 * Tests the production readers. Some look up one row by id or code: a work-order entry, a
 * processing, a product classification, an animal or a feed batch. Others list rows by day or
 * period (ingredient use, batches, livestock feed consumption) or give planting area per field and
 * season. Three more build trees of imports, exports and payrolls grouped by type, year and month.
 * The readers see the whole database, so the tests narrow their checks by seeded ids, "ZZ" names
 * or years such as 1990 and 1992. Lookups of a missing id or code are expected to give null, and
 * the feed batch reader is expected to throw while its storage parameter is unset.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Xunit;

namespace Tests.ReadersAC
{
    /// <summary>Readers A to C of production: work-order entries, feed batches, processing, grain classification, animals, and the trees of imports, exports and payrolls.</summary>
    [Collection("Database")]
    public class ProducaoTests
    {
        private readonly DatabaseFixture fixture;

        /// <summary>
        /// The fixture comes from the "Database" collection and is shared with the other classes in
        /// it.
        /// </summary>
        public ProducaoTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ApontamentoDaOrdemDeServico()
        {
            using (var w = new Work(fixture))
            {
                var fazenda = w.Seed(new Domain.entity.Fazenda { Nome = "ZZ Fazenda", Ativa = 1 });
                // Two orders, each with one entry, so the lookup must return the entry of the
                // second order and not the first.
                Func<int> ordem = () => w.Seed(new OrdemDeServicoEntity { IdFazenda = fazenda.Id, DataDeEmissao = DateTime.Today, DataExecucaoInicial = DateTime.Today, DataExecucaoFinal = DateTime.Today }).Id;
                var primeira = ordem(); var segunda = ordem();
                w.Seed(new ApontamentoDeOrdemDeServicoEntity { IdOrdemDeServico = primeira, HorimetroInicial = 100, HorimetroFinal = 104, HorasTrabalhadas = 4 });
                // A hour meter running from 200 to 207.5 matches the 7.5 hours worked.
                var b = w.Seed(new ApontamentoDeOrdemDeServicoEntity { IdOrdemDeServico = segunda, HorimetroInicial = 200, HorimetroFinal = 207.5m, HorasTrabalhadas = 7.5m, AreaRealizada = 30, Observacoes = "ok" });
                var dto = new ApontamentoDeOrdemDeServicoReader().Consulta(b.Id);
                Assert.Equal(segunda, dto.IdOrdemDeServico);
                Assert.Equal(7.5m, dto.HorasTrabalhadas);
                Assert.Equal(30, dto.AreaRealizada);
                // Id -1 doesn't exist, so null is expected.
                Assert.Null(new ApontamentoDeOrdemDeServicoReader().Consulta(-1));
            }
        }

        [Fact]
        public void ConsumoDeIngredientesNoPeriodoPorDataEIngrediente()
        {
            using (var w = new Work(fixture))
            {
                Func<string, ItemDeEstoqueEntity> item = nome => w.Seed(new ItemDeEstoqueEntity { Nome = nome, Ativo = true, IdGrupo = 1, IdUnidade = 1, IdTipo = 1 });
                // The stock names carry stray spaces, and the expected "Racao" and "Milho" show
                // that the reader trims names.
                var racao = item(" Racao "); var milho = item("Milho "); var soja = item("Soja"); var farelo = item("Farelo");
                var pedido = w.Seed(new Domain.entity.PedidoDeRacao { IdGranja = 1, DataDoPedido = new DateTime(2024, 3, 30) });
                var doPedido = w.Seed(new Domain.entity.ItemDePedidoDeRacao { IdPedidoDeRacao = pedido.Id, IdItemDeEstoque = racao.Id, Quantidade = 2000 });
                // Each batch produces 1000 of the feed, sends 500 to the one order item and uses
                // the ingredients passed in.
                void batelada(DateTime data, params (ItemDeEstoqueEntity Produto, decimal Quantidade)[] ingredientes)
                {
                    var b = w.Seed(new BateladaDeRacaoEntity { DataDeProducao = data, NumeroDaBatelada = 1, IdItemDeEstoque = racao.Id, QuantidadeProduzida = 1000 });
                    w.Seed(new DestinoDeBateladaEntity { IdBatelada = b.Id, IdItemDePedido = doPedido.Id, Quantidade = 500 });
                    foreach (var i in ingredientes) w.Seed(new IngredienteDeBateladaEntity { IdBatelada = b.Id, IdProduto = i.Produto.Id, Quantidade = i.Quantidade });
                }
                // April holds the batch of the 2nd (1200 milho, 200 farelo) and the batch of the
                // 1st (600 soja); the May batch is outside the window. The expected order Soja,
                // Farelo, Milho is by production date, then ingredient name.
                batelada(new DateTime(2024, 4, 2), (milho, 1200), (farelo, 200)); batelada(new DateTime(2024, 4, 1), (soja, 600));
                batelada(new DateTime(2024, 5, 1), (milho, 1998));
                var itens = new ConsumoDeIngredientesDeRacoesReader().ListaConsumo(new DateTime(2024, 4, 1), new DateTime(2024, 4, 30)).Itens;
                Assert.Equal(new[] { "Soja", "Farelo", "Milho" }, itens.Select(i => i.NomeDoIngrediente));
                // The expected total 1000 is half of the April ingredients, 1200 + 200 + 600 =
                // 2000, so the reader doesn't report raw ingredient quantities. In each batch
                // here, 500 of the 1000 produced went to the order.
                Assert.Equal(1000, itens.Sum(i => i.QuantidadeDeIngredienteUtilizada));
                Assert.Equal("Racao", itens[0].NomeDoProduto);
            }
        }

        [Fact]
        public void BeneficiamentoComSeusProdutos()
        {
            using (var w = new Work(fixture))
            {
                Func<string, ItemDeEstoqueEntity> item = nome => w.Seed(new ItemDeEstoqueEntity { Nome = nome, Ativo = true, IdGrupo = 1, IdUnidade = 1, IdTipo = 1 });
                var soja = item("Soja bruta"); var limpa = item("Soja limpa"); var residuo = item("Resíduo");
                var b = w.Seed(new BeneficiamentoEntity { Data = new DateTime(2024, 3, 1), IdMateriaPrima = soja.Id, IdLocalDeArmazenagemDaMateriaPrima = 1, QuantidadeDeMateriaPrima = 1000 });
                // Products of 950 and 50 add up to the 1000 of raw material, which the sum check
                // below relies on; yields 95 and 5 match them in percent.
                w.Seed(new ProdutoDeBeneficiamentoEntity { IdBeneficiamento = b.Id, IdItemDeEstoque = limpa.Id, IdLocalDeArmazenagem = 1, Quantidade = 950, Rendimento = 95 });
                w.Seed(new ProdutoDeBeneficiamentoEntity { IdBeneficiamento = b.Id, IdItemDeEstoque = residuo.Id, IdLocalDeArmazenagem = 1, Quantidade = 50, Rendimento = 5 });
                // The raw material name is expected to come from its stock item.
                var dto = new BeneficiamentoReader().ConsultaBeneficiamento(b.Id);
                Assert.Equal("Soja bruta", dto.NomeDaMateriaPrima);
                // The expected order is seeding order, not alphabetical, since "Resíduo" would
                // sort first.
                Assert.Equal(new[] { "Soja limpa", "Resíduo" }, dto.Produtos.Select(p => p.NomeDoItemDeEstoque));
                Assert.Equal(dto.QuantidadeDeMateriaPrima, dto.Produtos.Sum(p => p.Quantidade));
                // A missing id gives null.
                Assert.Null(new BeneficiamentoReader().ConsultaBeneficiamento(-1));
            }
        }

        [Fact]
        public void ClassificacoesDeProdutoComAsVariaveis()
        {
            using (var w = new Work(fixture))
            {
                var tabela = w.Seed(new TabelaDeClassificacaoDeGraosEntity { IdCultura = 1, Nome = "ZZ Tabela", Ativa = true });
                var umidade = w.Seed(new VariavelDeClassificacaoDeGraosEntity { IdTabela = tabela.Id, Sequencia = 1, Nome = "Umidade", Tolerancia = 14 });
                var impureza = w.Seed(new VariavelDeClassificacaoDeGraosEntity { IdTabela = tabela.Id, Sequencia = 2, Nome = "Impureza", Tolerancia = 1 });
                // Both classifications share crop 1, one table and a base of 30000; only the plate
                // tells them apart.
                Func<string, ClassificacaoDeProdutoEntity> classificacao = placa => w.Seed(new ClassificacaoDeProdutoEntity { IdCultura = 1, IdTabela = tabela.Id, DataEHora = new DateTime(2024, 3, 1), PlacaDoVeiculo = placa, Tipo = "Entrada", QuantidadeBase = 30000 });
                var a = classificacao("AAA1111"); var b = classificacao("BBB2222");
                // Discounts follow base × percent: 30000 × 2.3% = 690 for humidity and 30000 × 1%
                // = 300 for impurity, 990 in all for a.
                w.Seed(new ItemDeClassificacaoDeProdutoEntity { IdClassificacao = a.Id, IdVariavel = umidade.Id, QuantidadeBase = 30000, Leitura = 16, PercentagemDesconto = 2.3m, QuantidadeDesconto = 690 });
                w.Seed(new ItemDeClassificacaoDeProdutoEntity { IdClassificacao = a.Id, IdVariavel = impureza.Id, QuantidadeBase = 30000, Leitura = 2, PercentagemDesconto = 1, QuantidadeDesconto = 300 });
                // b has a single item with no discount, so the list lookup must keep items apart
                // per classification.
                w.Seed(new ItemDeClassificacaoDeProdutoEntity { IdClassificacao = b.Id, IdVariavel = umidade.Id, QuantidadeBase = 30000, Leitura = 13, PercentagemDesconto = 0, QuantidadeDesconto = 0 });
                var dto = new ClassificacaoDeProdutoReader().Consulta(a.Id);
                Assert.Equal("AAA1111", dto.PlacaDoVeiculo);
                Assert.Equal(990, dto.Itens.Sum(i => i.QuantidadeDesconto));
                // The names are sorted in the test, so the reader's item order isn't pinned.
                Assert.Equal(new[] { "Impureza", "Umidade" }, dto.Itens.Select(i => i.NomeDaVariavel).OrderBy(n => n));
                var lista = new ClassificacaoDeProdutoReader().Lista(new[] { a.Id, b.Id });
                // After sorting by id, a has 2 items and b has 1.
                Assert.Equal(new[] { 2, 1 }, lista.OrderBy(c => c.Id).Select(c => c.Itens.Count));
            }
        }

        [Fact]
        public void AnimalPeloCodigoComARaca()
        {
            using (var w = new Work(fixture))
            {
                var nelore = w.Seed(new RacaAnimalEntity { Nome = "Nelore" });
                // Two animals share a breed, and the lookup goes by the Codigo text.
                w.Seed(new AnimalEntity { Codigo = "ZZ1", IdRaca = nelore.Id, Categoria = "Vaca" });
                w.Seed(new AnimalEntity { Codigo = "ZZ2", IdRaca = nelore.Id, Categoria = "Touro", Procedencia = "Compra" });
                var dto = new AnimalReader().Consulta("ZZ2");
                Assert.Equal("Touro", dto.Categoria);
                Assert.Equal("Nelore", dto.NomeDaRaca);
                // Code "ZZ9" isn't seeded, so null is expected.
                Assert.Null(new AnimalReader().Consulta("ZZ9"));
            }
        }

        [Fact]
        public void ArvoresDeImportacoesExportacoesEFolhasPorTipoAnoEMes()
        {
            using (var w = new Work(fixture))
            {
                Action<string, DateTime> importacao = (tipo, data) => w.Seed(new ImportacaoDeDadosEntity { Tipo = tipo, DataEHora = data, DataDaTransacao = data, IdUsuario = 1 });
                // Two imports fall in the same month, so the months must come out distinct.
                importacao("ZZ Extrato", new DateTime(2024, 2, 5)); importacao("ZZ Extrato", new DateTime(2024, 2, 9));
                importacao("ZZ Extrato", new DateTime(2023, 12, 1)); importacao("ZZ Extrato", new DateTime(2024, 1, 1));
                var tipo = new ArvoreDeImportacoesDeDadosReader().ListaImportacoes().Tipos.Single(t => t.Tipo == "ZZ Extrato");
                // Years come in ascending order, 2023 then 2024, and 2024 holds months 1 and 2,
                // each once.
                Assert.Equal(new[] { 2023, 2024 }, tipo.Anos.Select(a => a.Ano));
                Assert.Equal(new[] { 1, 2 }, tipo.Anos[1].Meses.Select(m => m.Mes));

                var sede = w.Seed(new UnidadeDeNegocioEntity { Nome = "Sede", Ativa = true });
                var filial = w.Seed(new UnidadeDeNegocioEntity { Nome = "Filial", Ativa = true });
                Action<int, DateTime> exportacao = (unidade, data) => w.Seed(new ExportacaoDeDadosEntity { Tipo = "ZZ Contabil", DataEHora = data, IdUsuario = 1, IdUnidadeDeNegocio = unidade, DataInicial = data, DataFinal = data });
                // Three exports share one type and month, two of them from the same unit; the
                // month lists each unit once, checked after sorting names.
                exportacao(sede.Id, new DateTime(2024, 3, 1)); exportacao(filial.Id, new DateTime(2024, 3, 2)); exportacao(sede.Id, new DateTime(2024, 3, 3));
                var mes = new ArvoreDeExportacoesDeDadosReader().ListaExportacoes().Tipos.Single(t => t.Tipo == "ZZ Contabil").Anos.Single().Meses.Single();
                Assert.Equal(new[] { "Filial", "Sede" }, mes.Unidades.Select(u => u.Nome).OrderBy(n => n));

                var centro = w.Seed(new Domain.entity.CentroDeCusto { Nome = "ZZ Centro", Ativo = true });
                Action<DateTime, string> folha = (data, categoria) => w.Seed(new FolhaDePagamentoEntity { IdEmpresa = 1, IdCentroDeCusto = centro.Id, IdAnoAgricola = 1, DataDeReferencia = data, DataDeLancamento = data, Categoria = categoria, ValorTotalLiquido = 1 });
                // Two January payrolls with different categories and one February payroll: January
                // lists both categories sorted, and February comes second.
                folha(new DateTime(1990, 1, 31), "Mensal"); folha(new DateTime(1990, 1, 31), "Adiantamento"); folha(new DateTime(1990, 2, 28), "Mensal");
                // Only 1990 is taken, since other payrolls may exist.
                var ano = new ArvoreDeFolhasDePagamentoReader().ConsultaArvore().Anos.Single(a => a.Ano == 1990);
                Assert.Equal(new[] { "Adiantamento", "Mensal" }, ano.Meses[0].Categorias);
                Assert.Equal(2, ano.Meses[1].Mes);
            }
        }

        [Fact]
        public void AreaDePlantioDosTalhoesPorSafra()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Fazenda", 900002);
                Func<string, Domain.entity.Talhao> talhao = nome => w.Seed(new Domain.entity.Talhao { IdAnoAgricola = 900001, IdFazenda = 900002, Nome = nome, Codigo = nome, AreaUtil = 100 });
                // T2 is seeded first, so the expected T1, T2 order comes from the reader's
                // sorting.
                var t2 = talhao("T2"); var t1 = talhao("T1");
                var centro = w.Seed(new Domain.entity.CentroDeCusto { Nome = "ZZ Centro", Ativo = true });
                Action<int, string, decimal> lavoura = (idTalhao, safra, area) => w.Seed(new Domain.entity.Lavoura { IdAnoAgricola = 900001, IdFazenda = 900002, IdTalhao = idTalhao, Safra = safra, Area = area, IdCultura = 1, IdCentroDeCusto = centro.Id, IdUnidadeDeNegocio = 1 });
                // Per field and season: T1 VERÃO 60 + 40 = 100, T1 SAFRINHA 80, T2 INVERNO 30. A
                // season with no crop, such as T2 VERÃO, is expected as 0.
                lavoura(t1.Id, "VERÃO", 60); lavoura(t1.Id, "VERÃO", 40); lavoura(t1.Id, "SAFRINHA", 80); lavoura(t2.Id, "INVERNO", 30);
                var talhoes = new AreaDePlantioPorTalhaoReader().ConsultaAreaDePlantioPorTalhao(900001, 900002).Talhoes;
                Assert.Equal(new[] { "T1", "T2" }, talhoes.Select(t => t.Nome));
                Assert.Equal(100, talhoes[0].AreaDePlantioVerao);
                Assert.Equal(80, talhoes[0].AreaDePlantioSafrinha);
                Assert.Equal(30, talhoes[1].AreaDePlantioInverno);
                Assert.Equal(0, talhoes[1].AreaDePlantioVerao);
            }
        }

        [Fact]
        public void BateladasDoDiaComOsDestinos()
        {
            using (var w = new Work(fixture))
            {
                var racao = w.Seed(new ItemDeEstoqueEntity { Nome = "Ração engorda", Ativo = true, IdGrupo = 1, IdUnidade = 1, IdTipo = 1 });
                // A day in 1992 keeps other batches out of the day's list.
                var dia = new DateTime(1992, 6, 1);
                Func<int, DateTime, BateladaDeRacaoEntity> batelada = (numero, data) => w.Seed(new BateladaDeRacaoEntity { DataDeProducao = data, NumeroDaBatelada = numero, IdItemDeEstoque = racao.Id, QuantidadeAProduzir = 1000, QuantidadeProduzida = 1000 });
                // Batches 2 and 1 fall on the day, in that seeding order, and batch 3 falls on the
                // next day, which the day filter leaves out.
                var b2 = batelada(2, dia); var b1 = batelada(1, dia); batelada(3, dia.AddDays(1));
                var granja = w.Seed(new Domain.entity.Granja { Nome = "Granja Sul", IdLocalDeArmazenagem = 1, IdUnidadeDeNegocio = 1, Situacao = true });
                var pedido = w.Seed(new Domain.entity.PedidoDeRacao { IdGranja = granja.Id, DataDoPedido = dia });
                var itemDoPedido = w.Seed(new Domain.entity.ItemDePedidoDeRacao { IdPedidoDeRacao = pedido.Id, IdItemDeEstoque = racao.Id, Quantidade = 1500 });
                w.Seed(new DestinoDeBateladaEntity { IdBatelada = b1.Id, IdItemDePedido = itemDoPedido.Id, Quantidade = 1000 });
                // Batch 1 sends 1000 and batch 2 sends 500 to the same order item. With batches
                // sorted by number, item 1 is batch 2, whose one destination names the seeded
                // Granja.
                w.Seed(new DestinoDeBateladaEntity { IdBatelada = b2.Id, IdItemDePedido = itemDoPedido.Id, Quantidade = 500 });
                var itens = new BateladasDeRacaoReader().Lista(dia).Itens;
                Assert.Equal(new[] { 1, 2 }, itens.Select(i => i.NumeroDaBatelada));
                Assert.Equal(new[] { 1000m, 500m }, itens.Select(i => i.QuantidadeDestinada));
                Assert.Equal("Granja Sul", itens[1].Destinos.Single().NomeDaGranja);
            }
        }

        [Fact]
        public void ConsumosDeRacoesDaPecuariaNoPeriodoComORebanhoEARacaoUsada()
        {
            using (var w = new Work(fixture))
            {
                // A new company and pasture keep these rows apart from any others.
                var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Pecuaria", Ativa = true });
                var piquete = w.Seed(new LocalDePecuariaEntity { Nome = "Piquete 1", IdEmpresa = empresa.Id, Ativo = true });
                Func<DateTime, int, int, ConsumoDeRacoesDaPecuariaEntity> consumo = (data, vacas, bezerros) => w.Seed(new ConsumoDeRacoesDaPecuariaEntity { IdLocalDePecuaria = piquete.Id, DataDeReferencia = data, NumeroDeVacas = vacas, NumeroDeBezerros = bezerros });
                // March has 10 cows and 4 calves, February 5 cows and no calves, and May is
                // outside the window.
                var marco = consumo(new DateTime(2024, 3, 1), 10, 4); consumo(new DateTime(2024, 2, 1), 5, 0); consumo(new DateTime(2024, 5, 1), 1, 1);
                w.Seed(new ConsumoDeRacaoDaPecuariaEntity { IdConsumoDeRacoes = marco.Id, IdItemDeEstoque = 1, IdLocalDeArmazenagem = 1, ConsumoPorVaca = 3, ConsumoPorBezerro = 1 });
                // March consumption is 3 × 10 + 1 × 4 = 34 for the first feed and 0.5 × 10 = 5 for
                // the second, 39 in all. February has no feed rows, so it gives 0. Animals are
                // cows plus calves: 5 and 14.
                w.Seed(new ConsumoDeRacaoDaPecuariaEntity { IdConsumoDeRacoes = marco.Id, IdItemDeEstoque = 2, IdLocalDeArmazenagem = 1, ConsumoPorVaca = 0.5m });
                var filtro = new DataTransfer.DTO.FiltroDeConsumosDeRacoesDaPecuariaDTO { DataInicial = new DateTime(2024, 2, 1), DataFinal = new DateTime(2024, 3, 31) };
                var dto = new ConsumosDeRacoesDaPecuariaReader().ListaConsumos(filtro);
                // The list covers every pasture in the window, so only this one's rows are kept.
                // They come in date order, February first, though March was seeded first.
                var itens = dto.Itens.Where(i => i.IdLocalDePecuaria == piquete.Id).ToList();
                Assert.Equal(new[] { 5, 14 }, itens.Select(i => i.NumeroDeAnimais));
                Assert.Equal(new[] { 0m, 39m }, itens.Select(i => i.ConsumoTotal));
            }
        }

        [Fact]
        public void BateladaComIngredientesEstoqueAtualEDestinos()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("LocalDeArmazenagem", 900009);
                try
                {
                    Func<string, ItemDeEstoqueEntity> item = nome => w.Seed(new ItemDeEstoqueEntity { Nome = nome, Ativo = true, IdGrupo = 1, IdUnidade = 1, IdTipo = 1 });
                    var racao = item("Ração"); var milho = item("Milho"); var soja = item("Farelo");
                    var b = w.Seed(new BateladaDeRacaoEntity { DataDeProducao = new DateTime(2024, 5, 1), NumeroDaBatelada = 7, IdItemDeEstoque = racao.Id, QuantidadeAProduzir = 1000, QuantidadeProduzida = 1000 });
                    w.Seed(new IngredienteDeBateladaEntity { IdBatelada = b.Id, IdProduto = milho.Id, Quantidade = 700 });
                    w.Seed(new IngredienteDeBateladaEntity { IdBatelada = b.Id, IdProduto = soja.Id, Quantidade = 300 });
                    w.Seed(new DestinoDeBateladaEntity { IdBatelada = b.Id, IdItemDePedido = 900001, Quantidade = 1000 });
                    Action<int, string, decimal> movimento = (idItem, natureza, quantidade) => w.Seed(new Domain.entity.MovimentoDeEstoque
                    {
                        IdItem = idItem, IdLocal = 900009, Natureza = natureza, Quantidade = quantidade, DataReferencia = new DateTime(2024, 4, 1), DataEHora = new DateTime(2024, 4, 1), Origem = "Ajuste", IdUsuario = 1
                    });
                    // Milho stock at place 900009 is 5000 in and 1200 out, so 3800 is expected;
                    // farelo has no movements and is expected at 0.
                    movimento(milho.Id, "ENTRADA", 5000); movimento(milho.Id, "SAIDA", 1200);
                    DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
                    // Before the parameter exists the read must fail. Assert.Throws requires the
                    // exact type Exception, not a subclass, and the message is compared as well.
                    Assert.Equal("Local de armazenagem de ração não parametrizado!", Assert.Throws<Exception>(() => new BateladaDeRacaoReader().Consulta(b.Id)).Message);

                    // The parameter value is the place id as text, the same place the movements
                    // use.
                    w.Parametro("RACOES_ID_LOCAL_DE_ARMAZENAGEM", "900009");
                    // The cache is dropped after the parameter is written and before reading, so
                    // the read doesn't rely on what was cached while the parameter was unset.
                    DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
                    var dto = new BateladaDeRacaoReader().Consulta(b.Id);
                    // The test puts the ingredients in milho-first order itself, so only the stock
                    // values are checked, not the reader's order.
                    Assert.Equal(new[] { 3800m, 0m }, dto.Ingredientes.OrderBy(i => i.NomeDoProduto == "Milho" ? 0 : 1).Select(i => i.EstoqueAtual));
                    Assert.Equal(1000, dto.Destinos.Single().Quantidade);
                    // A destination reports the production date of its batch and no loading-order
                    // id.
                    Assert.Equal(new DateTime(2024, 5, 1), dto.Destinos.Single().DataDeProducao);
                    Assert.Null(dto.Destinos.Single().IdItemOrdemDeCarregamento);
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }
    }
}
