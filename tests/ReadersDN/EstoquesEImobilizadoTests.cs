/*
 * Checks the stock and fixed-asset readers against rows each test seeds through a Work opened on
 * the shared fixture. The Item and Movimento helpers fill in the fields the tests do not vary.
 * Because the database also holds other rows, results are narrowed to names starting with "DN ",
 * to the company just seeded, or to ids at or above the first seeded item. Tests that seed a
 * company clear CacheProvider for the connection's database afterwards, so readers see the new
 * company instead of a cached list.
 */
using System;
using System.Linq;
using Constants.VO;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.entity;
using Xunit;

namespace Tests.ReadersDN
{
    /// <summary>Readers D to N over stock and fixed assets: stock moves and lots, groups, items, inputs in stock, feed formulas,
    /// fixed-asset items, their moves, hour-meter readings and scheduled maintenance.</summary>
    [Collection("Database")]
    public class EstoquesEImobilizadoTests
    {
        private readonly DatabaseFixture fixture;

        public EstoquesEImobilizadoTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Every item gets the same group id, 987301, so the group listing below returns exactly
        /// the items seeded in that test. The unit defaults to 0 and weighing is off unless asked
        /// for.
        /// </summary>
        private static ItemDeEstoqueEntity Item(Work w, string nome, int tipo, int unidade = 0, bool pesagem = false) =>
            w.Seed(new ItemDeEstoqueEntity { Nome = nome, IdTipo = tipo, IdUnidade = unidade, Ativo = true, PesagemHabilitada = pesagem, IdGrupo = 987301 });

        /// <summary>
        /// Moves default to origin "Direta" with origin id 0, no lot and the current time.
        /// </summary>
        private static void Movimento(Work w, int item, int local, string natureza, decimal quantidade, string lote = null, string origem = "Direta", int idOrigem = 0) =>
            w.Seed(new MovimentoDeEstoque { IdItem = item, IdLocal = local, Natureza = natureza, Quantidade = quantidade, NumeroDoLote = lote, Origem = origem, IdOrigem = idOrigem, DataEHora = DateTime.Now });

        [Fact]
        public void MovimentosPorOrigemELotesDistintosEmOrdem()
        {
            using (var w = new Work(fixture))
            {
                // The local ids 987311 and 987312 used by the moves below are passed to w.Pais
                // first.
                w.Pais("Usuario", 0, "LocalDeArmazenagem", 987311, 987312);
                var item = Item(w, "DN Semente", TipoDeEstoqueVO.Insumo.Id);
                Movimento(w, item.Id, 987311, "ENTRADA", 10m, "L2", "Compra", 5);
                Movimento(w, item.Id, 987311, "ENTRADA", 4m, "L1", "Compra", 6);
                Movimento(w, item.Id, 987312, "SAIDA", 3m, "L2", "Compra", 7);
                // An empty lot number is seeded on purpose: the lot lists below must leave it out.
                Movimento(w, item.Id, 987311, "SAIDA", 1m, "");

                var reader = new MovimentoDeEstoqueReader();
                // Only origin "Compra" with ids 5 and 6 count: 10 + 4 = 14, and the exit with
                // origin id 7 is excluded.
                Assert.Equal(14m, reader.Lista("Compra", new[] { 5, 6 }).Sum(m => m.Quantidade));
                // At local 987311 the lots are L2, L1 and empty; the result is distinct, sorted
                // and without the empty lot. Across all locals the extra L2 at 987312 still yields
                // just L1, L2.
                Assert.Equal(new[] { "L1", "L2" }, reader.ListaLotes(987311, item.Id));
                Assert.Equal(new[] { "L1", "L2" }, reader.ListaLotes(item.Id));
            }
        }

        [Fact]
        public void GruposEItensDeEstoque()
        {
            using (var w = new Work(fixture))
            {
                // The groups are seeded in reverse name order, so the expected g1, g2 order proves
                // the list is sorted by name.
                var g2 = w.Seed(new GrupoDeEstoqueEntity { Nome = "DN zz Racoes", Ativo = true });
                var g1 = w.Seed(new GrupoDeEstoqueEntity { Nome = "DN aa Adubos", Ativo = true });
                var un = w.Seed(new UnidadeDeMedidaEntity { Abreviatura = "KG", Multiplo = 1 });
                var racao = Item(w, "DN Ração B", TipoDeEstoqueVO.Produto.Id, un.Id);
                var balanca = Item(w, "DN Milho", TipoDeEstoqueVO.Insumo.Id, un.Id, pesagem: true);
                var vacina = Item(w, "DN Vacina", TipoDeEstoqueVO.Insumo.Id, un.Id);
                // Racao is the only new item that has a feed formula, and ListaRacoes is expected
                // to return it alone.
                w.Seed(new FormulaDeRacao { IdProduto = racao.Id, DataDaAtivacao = DateTime.Today.AddDays(-3) });

                var grupos = new GrupoDeEstoqueReader();
                Assert.Equal(new[] { g1.Id, g2.Id }, grupos.ListaGrupos().Where(g => g.Nome.StartsWith("DN ")).Select(g => g.Id));
                Assert.Equal("DN zz Racoes", grupos.ConsultaGrupo(g2.Id).Nome);
                var itens = new ItemDeEstoqueReader();
                // Keeping only ids from racao.Id upward restricts the result to items this test
                // seeded, because seeded ids increase.
                Assert.Equal(new[] { racao.Id }, itens.ListaRacoes().Select(i => i.Id).Where(i => i >= racao.Id));
                Assert.Equal(new[] { balanca.Id }, itens.ListaItensComPesagemHabilitada().Select(i => i.Id).Where(i => i >= racao.Id));
                // The expected order Milho, Ração B, Vacina is alphabetical by name, not by
                // seeding order.
                Assert.Equal(new[] { balanca.Id, racao.Id, vacina.Id }, itens.ListaItensDoGrupo(987301).Select(i => i.Id));
                // Only the two Insumo-type items appear, whether or not weighing is enabled; the
                // product is left out.
                Assert.Equal(new[] { balanca.Id, vacina.Id }, new InsumoPesagemVacinacaoReader().ListaInsumos().Select(i => i.IdItemDeEstoque).Where(i => i >= racao.Id));
            }
        }

        [Fact]
        public void InsumosDoEstoqueComSaldoEComprasAReceber()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Usuario", 0, "LocalDeArmazenagem", 987321, 987322);
                var un = w.Seed(new UnidadeDeMedidaEntity { Abreviatura = "L", Multiplo = 1 });
                var comSaldo = Item(w, "DN b herbicida", TipoDeEstoqueVO.Insumo.Id, un.Id);
                var aReceber = Item(w, "DN a fungicida", TipoDeEstoqueVO.Insumo.Id, un.Id);
                Item(w, "DN c sem saldo", TipoDeEstoqueVO.Insumo.Id, un.Id);
                Movimento(w, comSaldo.Id, 987321, "ENTRADA", 10m);
                Movimento(w, comSaldo.Id, 987321, "SAIDA", 3m);
                // This entry is at the other local, so the filter below excludes it; local 987321
                // keeps 10 − 3 = 7.
                Movimento(w, comSaldo.Id, 987322, "ENTRADA", 50m);
                var empresa = w.Seed(new EmpresaEntity { Nome = "DN Insumos" });
                DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
                // The order item uses a unit whose Multiplo is 2. The expected 6 to receive comes
                // from the quantities passed together with that unit.
                var dobro = w.Seed(new UnidadeDeMedidaEntity { Abreviatura = "2L", Multiplo = 2 });
                Compras.ItemDeOrdem(w, Compras.Ordem(w, empresa.Id, 1, DateTime.Today), aReceber.Id, 5m, 1m, 2m, unidade: dobro.Id);

                var itens = new InsumosDoEstoqueReader().Consulta(new FiltroDeInsumosDoEstoqueDTO { IdLocalDeArmazenagem = 987321 }).Itens;
                // "DN c sem saldo" has neither a balance nor a purchase to receive, so it is
                // absent. The other two come in name order, fungicida before herbicida.
                Assert.Equal(new[] { "DN a fungicida", "DN b herbicida" }, itens.Select(i => i.NomeDoItem));
                Assert.Equal(6m, itens[0].QuantidadeAReceberOrdensDeCompra);
                Assert.Equal(7m, itens[1].QuantidadeEmEstoque);
            }
        }

        [Fact]
        public void FormulaVigenteComItensDaRacao()
        {
            using (var w = new Work(fixture))
            {
                var racao = Item(w, "DN Ração", TipoDeEstoqueVO.Produto.Id);
                var milho = Item(w, "DN Milho moído", TipoDeEstoqueVO.Insumo.Id);
                var soja = Item(w, "DN Farelo", TipoDeEstoqueVO.Insumo.Id);
                w.Seed(new FormulaDeRacao { IdProduto = racao.Id, Versao = 1, DataDaAtivacao = DateTime.Today.AddDays(-30), DataDaInativacao = DateTime.Today });
                // Version 1 is inactivated today and version 2 has been active since yesterday, so
                // version 2 must be the current formula.
                var vigente = w.Seed(new FormulaDeRacao { IdProduto = racao.Id, Versao = 2, DataDaAtivacao = DateTime.Today.AddDays(-1) });
                w.Seed(new ItemDeFormulaDeRacao { IdFormulaDeRacao = vigente.Id, IdProduto = milho.Id, Quantidade = 700m });
                w.Seed(new ItemDeFormulaDeRacao { IdFormulaDeRacao = vigente.Id, IdProduto = soja.Id, Quantidade = 300m });

                var formula = new FormulaDeRacaoReader().ConsultaFormulaVigente(racao.Id);
                Assert.Equal(2, formula.Versao);
                // The formula items come back in seeding order, and their quantities sum to 700 +
                // 300 = 1000.
                Assert.Equal(new[] { "DN Milho moído", "DN Farelo" }, formula.Itens.Select(i => i.NomeDoProduto));
                Assert.Equal(1000m, formula.Itens.Sum(i => i.Quantidade));
            }
        }

        [Fact]
        public void ItensDeImobilizadoComComponentesEMovimentos()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "DN Imobilizado" });
                DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
                // Setting principal marks the new item as a component of that item.
                ItemDeImobilizadoEntity bem(string descricao, bool ativo, int? principal = null, bool consome = false) => w.Seed(new ItemDeImobilizadoEntity { IdEmpresa = empresa.Id, Descricao = descricao, Ativo = ativo, IdItemPrincipal = principal, ConsomeCombustivel = consome, DataDeAquisicao = new DateTime(2020, 1, 1) });
                var trator = bem("DN Trator", true, consome: true);
                var pneu = bem("DN Pneu", true, trator.Id);
                var colheitadeira = bem("DN Colheitadeira", true);
                var velho = bem("DN Arado", false);

                var reader = new ItemDeImobilizadoReader();
                Assert.Equal(new[] { pneu.Id }, reader.Consulta(trator.Id).Componentes.Select(c => c.Id));
                // The tractor is left out because the tyre belongs to it, and the inactive plough
                // is also absent. The other two come in description order, not id order.
                Assert.Equal(new[] { colheitadeira.Id, pneu.Id }, reader.ListaItensQueNaoPossuemComponentes(empresa.Id).Select(i => i.Id));
                // With these flags the reader is expected to return only the inactive plough of
                // this company.
                Assert.Equal(new[] { velho.Id }, reader.ListaItens(false, true).Where(i => i.IdEmpresa == empresa.Id).Select(i => i.Id));
                Assert.Equal(new[] { trator.Id }, reader.ListaItensQueConsomemCombustivel().Where(i => i.IdEmpresa == empresa.Id).Select(i => i.Id));
                // The proxy reader lists all four items, including the inactive one, ordered by
                // description.
                Assert.Equal(new[] { "DN Arado", "DN Colheitadeira", "DN Pneu", "DN Trator" }, new ItensDeImobilizadoProxyReader().ListaItens().Where(i => i.IdEmpresa == empresa.Id).Select(i => i.Descricao));

                void mov(int item, int tipo, int? ano, int mes, decimal valor) => w.Seed(new MovimentoDeImobilizadoEntity { IdItem = item, IdTipo = tipo, IdAnoAgricola = ano, DataDeReferencia = new DateTime(2024, mes, 1), DataDoMovimento = DateTime.Today, Valor = valor });
                mov(trator.Id, 1, 24, 1, 100m);
                mov(colheitadeira.Id, 1, 24, 2, 50m);
                mov(trator.Id, 2, 24, 1, 7m);
                mov(trator.Id, 1, 23, 1, 9m);
                var movimentos = new MovimentoDeImobilizadoReader();
                // Type 1 in agricultural year 24 gives 100 + 50 = 150. The type 2 move and the
                // year 23 move are excluded.
                Assert.Equal(150m, movimentos.ListaMovimentos(1, 24, new[] { trator.Id, colheitadeira.Id }).Sum(m => m.Valor));
                // Filtering by type 1 and reference date instead of year gives the tractor's 100 +
                // 9 = 109. The harvester's move has a later reference month and is excluded.
                Assert.Equal(109m, movimentos.ListaMovimentos(1, new DateTime(2024, 1, 1), new[] { trator.Id, colheitadeira.Id }).Sum(m => m.Valor));
            }
        }

        [Fact]
        public void HistoricoDeHorimetroComLeiturasEmOrdemEItemAusenteRecusado()
        {
            using (var w = new Work(fixture))
            {
                var trator = w.Seed(new ItemDeImobilizadoEntity { Descricao = "DN Trator", CodigoDeFrota = "T1", DataDeAquisicao = new DateTime(2020, 1, 1) });
                var caminhao = w.Seed(new ItemDeImobilizadoEntity { Descricao = "DN Caminhão", CodigoDeFrota = "C1", DataDeAquisicao = new DateTime(2020, 1, 1) });
                void leitura(int item, int dia, int valor) => w.Seed(new ManutencaoDeAtivoFixoEntity { Tipo = "Preventiva", IdItemDeImobilizado = item, DataReferencia = new DateTime(2024, 3, dia), HorimetroOdometro = valor, IdAnoAgricola = 1 });
                leitura(trator.Id, 20, 1200);
                // This reading is seeded after a later one, so the expected 1100, 1200 shows the
                // readings are sorted by reference date.
                leitura(trator.Id, 5, 1100);
                leitura(caminhao.Id, 10, 90000);
                w.Seed(new ManutencaoAgendadaEntity { IdItemDeImobilizado = trator.Id, IdTipoDeManutencao = 1, TipoDeCiclo = "HORIMETRO", HorimetroPrevisto = 1250 });

                var historicos = new HistoricoDeHorimetroOdometroReader().ListaHistoricos(new[] { trator.Id, caminhao.Id }.ToList());
                Assert.Equal(new[] { 1100m, 1200m }, historicos.Single(h => h.Item.Id == trator.Id).Leituras.Select(l => l.Valor));
                Assert.Single(historicos.Single(h => h.Item.CodigoDeFrota == "C1").Leituras);
                // An unknown item id throws a plain Exception carrying this exact message.
                Assert.Equal("Item não encontrado no inventário!", Assert.Throws<Exception>(() => new HistoricoDeHorimetroOdometroReader().ConsultaHistorico(-1)).Message);
                // The scheduled maintenance id is read back from the table because Seed's return
                // value was not kept.
                var agendada = w.Db.GetTable<ManutencaoAgendadaEntity>().Single(m => m.IdItemDeImobilizado == trator.Id);
                Assert.Equal(1250, new ManutencaoAgendadaReader().ConsultaManutencaoAgendada(agendada.Id).HorimetroPrevisto);
            }
        }
    }
}
