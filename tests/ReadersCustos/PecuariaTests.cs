/*
 * Seeds herds, stock and feed sheets inside a Work and checks four readers of livestock data:
 * stock per item and place at a date, a feed consumption sheet, one animal's cost history, and
 * performance per animal over a period. The private helpers build the common scene. rebanho makes
 * a company, a grazing place with its cost centre, and an animal bought into it. movimento records
 * a herd movement with one animal line. vacina stocks a vaccine and applies doses at a weighing,
 * and racao records a feed sheet with its stock output. The expected figures are traced from the
 * seeded quantities and values.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.entity;
using Xunit;

namespace Tests.ReadersCustos
{
    /// <summary>Readers of the herd's costs and feed: consumption sheets, stock by place, costs and performance per animal.</summary>
    [Collection("Database")]
    public class PecuariaTests
    {
        private readonly DatabaseFixture fixture;

        public PecuariaTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Seeds an active item; the type defaults to 5, the type the stock test filters on, while
        /// type 1 is used for fertiliser and vaccines.
        /// </summary>
        private static ItemDeEstoqueEntity item(Work w, string nome, int idTipo = 5) =>
            w.Seed(new ItemDeEstoqueEntity { Nome = nome, Codigo = nome, Ativo = true, IdGrupo = 1, IdUnidade = 1, IdTipo = idTipo });

        /// <summary>
        /// Each movement is valued at twice its quantity, so a balance is worth twice its quantity
        /// and the vaccine's 10 doses are worth 20.
        /// </summary>
        private static void estoque(Work w, int idItem, int idLocal, string natureza, decimal quantidade, DateTime data) =>
            w.Seed(new MovimentoDeEstoque { IdItem = idItem, IdLocal = idLocal, Origem = "Teste", Natureza = natureza, Quantidade = quantidade, Valor = quantidade * 2, DataReferencia = data, DataEHora = DateTime.Now });

        /// <summary>
        /// Balance on 20 March 2024 of type-5 items in the silo only.
        /// </summary>
        [Fact]
        public void EstoquePorItemELocalNaDataSoDosTiposELocaisPedidos()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Usuario", 0);
                var silo = w.Seed(new LocalDeArmazenagemEntity { Nome = "CU Silo", IdEmpresa = 1 });
                var outro = w.Seed(new LocalDeArmazenagemEntity { Nome = "CU Outro", IdEmpresa = 1 });
                var racao = item(w, "CU Racao");
                var adubo = item(w, "CU Adubo", 1);
                estoque(w, racao.Id, silo.Id, "ENTRADA", 100m, new DateTime(2024, 3, 1));
                estoque(w, racao.Id, silo.Id, "SAIDA", 30m, new DateTime(2024, 3, 10));
                // Dated after the reference date, so the balance is 100 − 30 = 70, worth 140.
                estoque(w, racao.Id, silo.Id, "SAIDA", 50m, new DateTime(2024, 3, 21));
                // In a place that the filter does not ask for.
                estoque(w, racao.Id, outro.Id, "ENTRADA", 10m, new DateTime(2024, 3, 1));
                // Type 1, outside the requested types.
                estoque(w, adubo.Id, silo.Id, "ENTRADA", 10m, new DateTime(2024, 3, 1));

                var itens = new RelatorioDeEstoquePorItemELocalReader().Consulta(new FiltroDoRelatorioDeEstoquePorItemELocalDTO
                { DataReferencia = new DateTime(2024, 3, 20), IdsTipos = new[] { 5 }.ToList(), IdsLocaisDeArmazenagem = new[] { silo.Id }.ToList() }).Itens;

                var saldo = Assert.Single(itens);
                Assert.Equal(("CU Racao", "CU Silo", 70m, 140m), (saldo.NomeDoItemDeEstoque, saldo.NomeDoLocalDeArmazenagem, saldo.Quantidade, saldo.Valor));
            }
        }

        /// <summary>
        /// A stored feed sheet read back with totals per item, plus the feeds in stock at the
        /// unit's places that the sheet does not list.
        /// </summary>
        [Fact]
        public void ConsumoDeRacoesTrazOsItensGravadosEAsRacoesEmEstoqueNosLocaisDaUnidade()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Usuario", 0);
                var piquete = w.Seed(new LocalDePecuariaEntity { Nome = "CU Piquete", IdEmpresa = 1, Ativo = true, IdUnidadeDeNegocio = 7701 });
                var deposito = w.Seed(new LocalDeArmazenagemEntity { Nome = "CU Deposito", IdEmpresa = 1, IdUnidadeDeNegocio = 7701 });
                // Same business unit 7701 as the deposit, but the user gets no permission on it,
                // and its CU Cria stock is expected to stay out.
                var vedado = w.Seed(new LocalDeArmazenagemEntity { Nome = "CU Vedado", IdEmpresa = 1, IdUnidadeDeNegocio = 7701 });
                // Only the deposit is granted to the test user.
                w.Seed(new PermissaoDeLocalDeArmazenagemEntity { IdLocalDeArmazenagem = deposito.Id, IdUsuario = w.Db.IdUsuario });
                var engorda = item(w, "CU Engorda");
                var sal = item(w, "CU Sal mineral");
                var cria = item(w, "CU Cria");
                estoque(w, sal.Id, deposito.Id, "ENTRADA", 500m, new DateTime(2024, 5, 1));
                estoque(w, cria.Id, vedado.Id, "ENTRADA", 500m, new DateTime(2024, 5, 1));
                var consumo = w.Seed(new ConsumoDeRacoesDaPecuariaEntity { DataDeReferencia = new DateTime(2024, 5, 10), IdLocalDePecuaria = piquete.Id, NumeroDeBezerros = 3, NumeroDeBois = 10 });
                // Per-head use: 3 × 1.5 = 4.5 is expected as 4 and 10 × 4.26 = 42.6 as 43, for a
                // total of 47.
                w.Seed(new ConsumoDeRacaoDaPecuariaEntity { IdConsumoDeRacoes = consumo.Id, IdItemDeEstoque = engorda.Id, IdLocalDeArmazenagem = deposito.Id, ConsumoPorBezerro = 1.5m, ConsumoPorBoi = 4.26m });

                var dto = new ConsumoDeRacoesDaPecuariaReader().Consulta(consumo.Id);

                Assert.Equal("CU Piquete", dto.NomeDoLocalDePecuaria);
                // The recorded item comes first, then the salt in stock at the permitted deposit.
                Assert.Equal(new[] { "CU Engorda", "CU Sal mineral" }, dto.Itens.Select(i => i.NomeDoItemDeEstoque));
                var gravado = dto.Itens[0];
                Assert.Equal((4, 43, 47), (gravado.ConsumoTotalBezerros, gravado.ConsumoTotalBois, gravado.ConsumoTotal));
                // A feed in stock but not recorded comes with its place and zero consumption.
                Assert.Equal(("CU Deposito", 0), (dto.Itens[1].NomeDoLocalDeArmazenagem, dto.Itens[1].ConsumoTotal));
                // An unknown id gives null, unlike CustosDeAnimalReader, which throws.
                Assert.Null(new ConsumoDeRacoesDaPecuariaReader().Consulta(consumo.Id + 1000));
            }
        }

        /// <summary>A place of the herd with its cost centre, an animal bought into it and a vaccination with a stocked vaccine.</summary>
        private static (LocalDePecuariaEntity Local, int IdCentro, AnimalEntity Animal) rebanho(Work w, string codigo, DateTime compra)
        {
            // Each call seeds a new race and a new company, so places from different calls belong
            // to different companies.
            var raca = w.Seed(new RacaAnimalEntity { Nome = "CU Nelore" });
            var empresa = w.Seed(new EmpresaEntity { Nome = "CU Pecuaria", RazaoSocial = "CU Pecuaria", Ativa = true });
            var local = w.Seed(new LocalDePecuariaEntity { Nome = "CU Pasto " + codigo, IdEmpresa = empresa.Id, Ativo = true });
            // The cost centre points at the place through Origem and IdOrigem; fixed costs posted
            // on it are shared among the animals at that place.
            var centro = w.Seed(new CentroDeCusto { Nome = "CU Pasto " + codigo, Ativo = true, Origem = "Local de pecuária", IdOrigem = local.Id });
            var animal = w.Seed(new AnimalEntity { Codigo = codigo, IdRaca = raca.Id, Categoria = "Boi", Procedencia = "Compra" });
            // Entry by purchase (type 2): 300 of weight, worth 1000, with 50 of freight.
            movimento(w, animal.Id, local.Id, 2, compra, 300m, 1000m, 50m);
            return (local, centro.Id, animal);
        }

        /// <summary>
        /// Records a herd movement of the given type at a place with a single animal line; the
        /// tests use type 2 for purchase and type 5 for sale, which the performance test reads as
        /// "Venda".
        /// </summary>
        private static void movimento(Work w, int idAnimal, int idLocal, int idTipo, DateTime data, decimal peso, decimal valor, decimal? frete = null, decimal? carcaca = null)
        {
            var m = w.Seed(new MovimentoDeRebanhoEntity { Data = data, IdLocal = idLocal, IdTipoDeMovimento = idTipo, NumeroDocumento = "", UnidadeDoPreco = "" });
            w.Seed(new MovimentoDeAnimalEntity { IdMovimento = m.Id, IdAnimal = idAnimal, Peso = peso, Valor = valor, ValorFrete = frete, PesoCarcaca = carcaca, FaixaEtaria = "" });
        }

        private static void vacina(Work w, int idAnimal, int idLocal, DateTime data, decimal doses)
        {
            // Each call seeds a new pharmacy place and a new vaccine item.
            var farmacia = w.Seed(new LocalDeArmazenagemEntity { Nome = "CU Farmacia", IdEmpresa = 1 });
            var aftosa = item(w, "Vacina aftosa", 1);
            estoque(w, aftosa.Id, farmacia.Id, "ENTRADA", 10m, data.AddDays(-5)); // 10 doses for 20: 2 each
            // The weighing takes place at the herd's place and draws on the pharmacy; the doses
            // per animal sit on the sub-item.
            var pesagem = w.Seed(new PesagemVacinacaoEntity { DataRealizacao = data, IdLocalDePecuaria = idLocal, IdLocalDeArmazenagem = farmacia.Id });
            var insumo = w.Seed(new InsumoDePesagemVacinacaoEntity { IdPesagemVacinacao = pesagem.Id, IdItemDeEstoque = aftosa.Id });
            var itemDaPesagem = w.Seed(new ItemDePesagemVacinacaoEntity { IdPesagemVacinacao = pesagem.Id, IdAnimal = idAnimal, Peso = 310m, CodigoAnimal = "" });
            w.Seed(new SubItemDePesagemVacinacaoEntity { IdItemDePesagemVacinacao = itemDaPesagem.Id, IdInsumoDePesagemVacinacao = insumo.Id, Quantidade = doses });
        }

        /// <summary>A feed consumption sheet of 10 heads that took 300 of stock out: 30 a head.</summary>
        private static void racao(Work w, int idLocal, DateTime data)
        {
            // Ten bulls eating 10 each, which gives the ConsumoDeRacao of 10 a head.
            var consumo = w.Seed(new ConsumoDeRacoesDaPecuariaEntity { DataDeReferencia = data, IdLocalDePecuaria = idLocal, NumeroDeBois = 10 });
            w.Seed(new ConsumoDeRacaoDaPecuariaEntity { IdConsumoDeRacoes = consumo.Id, IdItemDeEstoque = 1, IdLocalDeArmazenagem = 1, ConsumoPorBoi = 10m });
            // Stock output tied to the sheet by origin text and IdOrigem; 300 over 10 bulls is 30
            // a head. Item 1 and place 1 must exist, and the callers seed them first with w.Pais.
            w.Seed(new MovimentoDeEstoque { IdItem = 1, IdLocal = 1, Origem = "Consumo de rações da pecuária", IdOrigem = consumo.Id, Natureza = "SAIDA", Quantidade = 100m, Valor = 300m, DataReferencia = data, DataEHora = DateTime.Now });
        }

        /// <summary>
        /// Cost lines of animal CU-1: purchase, freight, vaccine, feed during its stay, and its
        /// share of the place's fixed costs.
        /// </summary>
        [Fact]
        public void CustosDoAnimalCompraFreteVacinasERacoesDaEstadia()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ItemDeEstoque", 1, "LocalDeArmazenagem", 1, "Usuario", 0);
                var (local, idCentro, animal) = rebanho(w, "CU-1", new DateTime(2024, 1, 10));
                vacina(w, animal.Id, local.Id, new DateTime(2024, 1, 20), 2m);
                racao(w, local.Id, new DateTime(2024, 2, 1));
                // the herd of 2024: this animal and one still there; one sold in 2023 is not counted
                var presente = w.Seed(new AnimalEntity { Codigo = "CU-1b", IdRaca = animal.IdRaca, Categoria = "Boi" });
                movimento(w, presente.Id, local.Id, 2, new DateTime(2024, 2, 1), 280m, 900m);
                var vendido = w.Seed(new AnimalEntity { Codigo = "CU-1c", IdRaca = animal.IdRaca, Categoria = "Boi" });
                movimento(w, vendido.Id, local.Id, 2, new DateTime(2023, 5, 1), 280m, 900m);
                movimento(w, vendido.Id, local.Id, 5, new DateTime(2023, 12, 1), 400m, 1500m);
                var fixos = w.Seed(new ContaContabilEntity { Nome = "CU Fixos", Grau = 1, GrupoDeOrcamentoAgricola = "CUSTOS FIXOS", Natureza = "DEVEDORA", Ativa = true, Classificacao = "CU", SequenciaClassificacao = "CU" });
                var lancamento = w.Seed(new LancamentoContabilEntity { IdEmpresa = 1, DataReferencia = new DateTime(2024, 5, 1), DataEHoraAtualizacao = new DateTime(2024, 5, 1) });
                // 714 of fixed costs on the place's cost centre in May 2024.
                w.Seed(new PartidaContabil { IdLancamento = lancamento.Id, IdEmpresa = 1, IdContaContabil = fixos.Id, IdCentroDeCusto = idCentro, DataReferencia = new DateTime(2024, 5, 1), Natureza = "DEBITO", Valor = 714m });

                var dto = new CustosDeAnimalReader().Consulta(animal.Id);

                Assert.Equal(("CU-1", "Boi", "CU Nelore"), (dto.CodigoDoAnimal, dto.CategoriaDoAnimal, dto.RacaDoAnimal));
                Assert.Equal(new[] { "COMPRA", "FRETE COMPRA", "VACINA AFTOSA" }, dto.Itens.Take(3).Select(i => i.Historico));
                // 1000 and 50 come from the purchase, 4 is 2 doses at 2 each, 30 is the feed a
                // head, and 357 is 714 / 2.
                Assert.Equal(new[] { 1000m, 50m, 4m, 30m, 357m }, dto.Itens.Select(i => i.Valor)); // 2024's fixed costs over its 2 animals
                // Feed and fixed-cost lines are headed from the purchase date, written 10/01/2024.
                Assert.StartsWith("CONSUMO DE RAÇÕES E SUPLEMENTOS DE 10/01/2024", dto.Itens[3].Historico);
                Assert.StartsWith("CUSTOS FIXOS DE 10/01/2024", dto.Itens[4].Historico);
                // An unknown animal throws a plain Exception.
                Assert.Throws<Exception>(() => new CustosDeAnimalReader().Consulta(animal.Id + 1000));
            }
        }

        /// <summary>
        /// An animal bought on 1 January with nothing else seeded gets only its purchase and
        /// freight lines, with no empty feed or fixed-cost lines.
        /// </summary>
        [Fact]
        public void CustosDoAnimalCompradoNoPrimeiroDiaDoAno()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Usuario", 0);
                var (_, _, animal) = rebanho(w, "CU-3", new DateTime(2024, 1, 1));

                var dto = new CustosDeAnimalReader().Consulta(animal.Id);

                Assert.Equal(new[] { "COMPRA", "FRETE COMPRA" }, dto.Itens.Select(i => i.Historico));
            }
        }

        [Fact]
        public void DesempenhoDeUmPeriodoSemMovimentosVemVazio()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Usuario", 0);
                // No movements are seeded in 1901, so the list must come back empty.
                var periodo = new BasicPeriodoDTO { DataInicial = new DateTime(1901, 1, 1), DataFinal = new DateTime(1901, 12, 31) };

                Assert.Empty(new DesempenhoPorAnimalReader().ListaDesempenhoPorAnimal(periodo).Itens);
            }
        }

        [Fact]
        public void DesempenhoDoAnimalVendidoNoPeriodoComRacaoVacinasECustoFixoDoPasto()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ItemDeEstoque", 1, "LocalDeArmazenagem", 1, "Usuario", 0);
                // Bought on 1 March 2024 at 300 of weight for 1000.
                var (local, idCentro, animal) = rebanho(w, "CU-2", new DateTime(2024, 3, 1));
                vacina(w, animal.Id, local.Id, new DateTime(2024, 3, 5), 2m);
                racao(w, local.Id, new DateTime(2024, 4, 1));
                racao(w, local.Id, new DateTime(2024, 7, 1)); // after the sale: not the animal's
                // Sold (type 5) on 30 June at 450 of weight and 240 of carcass for 3000.
                movimento(w, animal.Id, local.Id, 5, new DateTime(2024, 6, 30), 450m, 3000m, carcaca: 240m);
                var fixos = w.Seed(new ContaContabilEntity { Nome = "CU Fixos", Grau = 1, GrupoDeOrcamentoAgricola = "CUSTOS FIXOS", Natureza = "DEVEDORA", Ativa = true, Classificacao = "CU", SequenciaClassificacao = "CU" });
                var lancamento = w.Seed(new LancamentoContabilEntity { IdEmpresa = 1, DataReferencia = new DateTime(2024, 4, 15), DataEHoraAtualizacao = new DateTime(2024, 4, 15) });
                // 100 of fixed costs in April on this place's centre; CU-2 is the only animal
                // there, so all 100 fall on it.
                w.Seed(new PartidaContabil { IdLancamento = lancamento.Id, IdEmpresa = 1, IdContaContabil = fixos.Id, IdCentroDeCusto = idCentro, DataReferencia = new DateTime(2024, 4, 15), Natureza = "DEBITO", Valor = 100m });

                var item = Assert.Single(new DesempenhoPorAnimalReader().ListaDesempenhoPorAnimal(new BasicPeriodoDTO { DataInicial = new DateTime(2024, 1, 1), DataFinal = new DateTime(2024, 12, 31) }).Itens);

                Assert.Equal(("CU-2", "CU Nelore", "CU Pecuaria", "Venda"), (item.Codigo, item.NomeDaRaca, item.NomeDaEmpresa, item.TipoDeSaida));
                Assert.Equal((300m, 450m, 240m, 1000m, 3000m), (item.PesoDeEntrada, item.PesoDeSaida.Value, item.PesoCarcaca.Value, item.ValorDeEntrada, item.ValorDeSaida.Value));
                // ConsumoDeRacao is the 10 a head of the one sheet dated within the stay, worth
                // 30; vaccines are 2 doses at 2; no variable-cost account is seeded, hence 0.
                Assert.Equal((10, 30m, 4m, 100m, 0m), (item.ConsumoDeRacao, item.ValorRacoes, item.ValorVacinasEMedicamentos, item.CustoFixo, item.CustoVariavel));
            }
        }
    }
}
