/*
 * Covers the stock and grain repositories. A stock adjustment must become a stock movement,
 * purchase deliveries are summed per order item, and storage costs per fortnight carry a
 * technical-loss movement. Processing is saved with its products, moisture determinations are
 * listed by date range, and product grading is saved with its discounts. Each test prepares
 * parents through w.Pais or w.Seed, saves through the repository, calls w.Db.SubmitChanges where
 * it does so, and reads back through the repository or w.Db.GetTable. Several tests also require
 * an Exception once the target row is gone or a balance would go negative.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.Compras;
using Domain.Estoques;
using Domain.entity;
using Domain.Graos;
using Xunit;

namespace Tests.RepositoriesAE
{
    /// <summary>Stock and grain: adjustments, purchase deliveries, storage costs, processing, moisture tests and grading.</summary>
    [Collection("Database")]
    public class EstoquesTests
    {
        /// <summary>
        /// Supplied by xUnit for the "Database" collection and handed to each Work.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public EstoquesTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void AjusteDeEstoqueViraMovimentoDeAjuste()
        {
            using (var w = new Work(fixture))
            {
                // Item 901, local 902 and unit 3 here match the ids the adjustment DTO below
                // refers to.
                w.Pais("LocalDeArmazenagem", 902, "ItemDeEstoque", 901, "UnidadeDeMedida", 3);
                // An empty NumeroDoLote is sent, and the movement check below expects it stored as
                // null.
                var ajuste = new AjusteDeEstoqueDTO { Item = new ItemDeEstoqueDTO { Id = 901, Nome = "Adubo ZZ", IdUnidade = 3 }, Local = new LocalDeArmazenagemDTO { Id = 902 }, Natureza = "ENTRADA", Quantidade = 12, Valor = 600, DataReferencia = new DateTime(2024, 4, 30), NumeroDoLote = "" };
                // ESTOQUE_NEGATIVO as the schema seeds it ("N"), read through the cache: an earlier test may have loaded another value
                DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
                // Salva takes the current user id from w.Db. As the asserts show, it sets
                // ajuste.Id to the Id of the MovimentoDeEstoque it writes.
                new AjusteDeEstoqueRepository().Salva(ajuste, w.Db.IdUsuario);

                // Single on IdItem 901 requires that this adjustment produced exactly one movement
                // for the item.
                var movimento = w.Db.GetTable<MovimentoDeEstoque>().Where(m => m.IdItem == 901).Select(m => new { m.Id, m.Origem, m.NumeroDeVolumes, m.IdLocal, m.NumeroDoLote }).Single();
                Assert.Equal(ajuste.Id, movimento.Id);
                Assert.Equal("Ajuste", movimento.Origem);
                // The movement's NumeroDeVolumes equals the adjustment's Quantidade of 12.
                Assert.Equal(12, movimento.NumeroDeVolumes);
                Assert.Null(movimento.NumeroDoLote);
                // An exit of 20 against the 12 just entered would leave the balance at -8, so
                // Salva is expected to throw. The message must start with "Saldo negativo de ".
                var saida = new AjusteDeEstoqueDTO { Item = ajuste.Item, Local = ajuste.Local, Natureza = "SAIDA", Quantidade = 20, DataReferencia = ajuste.DataReferencia, NumeroDoLote = "" };
                Assert.StartsWith("Saldo negativo de ", Assert.Throws<Exception>(() => new AjusteDeEstoqueRepository().Salva(saida, w.Db.IdUsuario)).Message);
            }
        }

        [Fact]
        public void EntregasSomadasPorItemDaOrdemEExcluidasComANota()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ClienteFornecedor", 0, "NotaFiscalDeFornecedor", 901);
                var item = w.Seed(new ItemDeOrdemDeCompraEntity { Quantidade = 100 });
                var itemDaNota = w.Seed(new ItemDeNotaFiscalDeFornecedorEntity { IdNota = 901, Quantidade = 30 });
                // Two deliveries, of 30 and 20, go against the same order item and the same note
                // item.
                new EntregaDeCompraRepository().Salva(new[] { 30m, 20m }.Select(q => new EntregaDeCompraBO { IdItemDeOrdemDeCompra = item.Id, IdItemDeNotaFiscalDeFornecedor = itemDaNota.Id, Quantidade = q }));
                w.Db.SubmitChanges();

                var total = new EntregaDeCompraRepository().ListaEntregasPorItemDeOrdem(new[] { item.Id }).Single();
                Assert.Equal(100, total.QuantidadePedida);
                // The 50 delivered is 30 + 20, reported next to the 100 ordered on the order item.
                Assert.Equal(50, total.QuantidadeEntregue);
                // This runs without SubmitChanges. Once the note's deliveries are removed, the
                // listing yields no row for the item at all, not a row with zero delivered.
                new EntregaDeCompraRepository().ExcluiEntregasDaNota(901);
                Assert.Empty(new EntregaDeCompraRepository().ListaEntregasPorItemDeOrdem(new[] { item.Id }));
            }
        }

        [Fact]
        public void CustosDeArmazenagemPorQuinzenaComAQuebraTecnica()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Usuario", 0, "ItemDeEstoque", 902, "LocalDeArmazenagem", 901);
                // Each cost is mes * 10 + quinzena, so (3,2) gives 32, (3,1) gives 31 and (2,2)
                // gives 22. That lets the listing order be checked from the values alone.
                CustoDeArmazenagemBO custo(int mes, int quinzena) => new CustoDeArmazenagemBO { IdLocalDeArmazenagem = 901, IdItemDeEstoque = 902, Ano = 2024, Mes = mes, NumeroDaQuinzena = quinzena, CustoArmazenagem = mes * 10 + quinzena };
                // The costs are saved out of order, so the ascending order 22, 31, 32 asserted
                // below must come from ListaCustos, by month and then fortnight.
                new CustoDeArmazenagemRepository().SalvaCustos(new[] { custo(3, 2), custo(3, 1), custo(2, 2) });
                w.Db.SubmitChanges();
                var custos = new CustoDeArmazenagemRepository().ListaCustos(901, 902);
                Assert.Equal(new[] { 22m, 31m, 32m }, custos.Select(c => c.CustoArmazenagem));

                // custos[0] is month 2, fortnight 2. A movement whose origin is "Custo quebra
                // técnica" and whose IdOrigem points at that cost must show up as the cost's
                // IdMovimentoQuebraTecnica.
                var quebra = w.Seed(new MovimentoDeEstoque { Origem = "Custo quebra técnica", IdOrigem = custos[0].Id, IdItem = 902, IdLocal = 901, Natureza = "S", Quantidade = 1, DataEHora = new DateTime(2024, 2, 29) });
                Assert.Equal(quebra.Id, new CustoDeArmazenagemRepository().ListaCustos(new[] { custos[0].Id }).Single().IdMovimentoQuebraTecnica);
                // 999999 is used as an Id with no row. Saving a BO with an unknown Id throws
                // instead of inserting.
                Assert.Throws<Exception>(() => new CustoDeArmazenagemRepository().SalvaCustos(new[] { new CustoDeArmazenagemBO { Id = 999999 } }));
            }
        }

        [Fact]
        public void BeneficiamentoComOsProdutos()
        {
            using (var w = new Work(fixture))
            {
                // 1000 of raw material yields products of 700 and 250. Nothing here requires the
                // products to add up to the input.
                var beneficiamento = new BeneficiamentoBO { Data = new DateTime(2024, 4, 4), IdMateriaPrima = 901, IdLocalDeArmazenagemDaMateriaPrima = 2, QuantidadeDeMateriaPrima = 1000 };
                beneficiamento.Produtos.Add(new BeneficiamentoBO.ProdutoBO { IdItemDeEstoque = 902, IdLocalDeArmazenagem = 2, Quantidade = 700 });
                beneficiamento.Produtos.Add(new BeneficiamentoBO.ProdutoBO { IdItemDeEstoque = 903, IdLocalDeArmazenagem = 2, Quantidade = 250 });
                new BeneficiamentoRepository().SalvaBeneficiamento(beneficiamento);
                w.Db.SubmitChanges();

                var lido = new BeneficiamentoRepository().ConsultaBeneficiamento(beneficiamento.Id);
                Assert.Equal(1000, lido.QuantidadeDeMateriaPrima);
                // The product item ids are sorted before comparing, because the read-back order is
                // not asserted.
                Assert.Equal(new[] { 902, 903 }, lido.Produtos.Select(p => p.IdItemDeEstoque).OrderBy(i => i));
                new BeneficiamentoRepository().ExcluiBeneficiamento(beneficiamento.Id);
                w.Db.SubmitChanges();
                // Deleting the processing also deletes its ProdutoDeBeneficiamentoEntity rows.
                Assert.False(w.Db.GetTable<ProdutoDeBeneficiamentoEntity>().Any(p => p.IdBeneficiamento == beneficiamento.Id));
                // A second delete of the same Id must throw.
                Assert.Throws<Exception>(() => new BeneficiamentoRepository().ExcluiBeneficiamento(beneficiamento.Id));
            }
        }

        [Fact]
        public void DeterminacoesDeUmidadeDoPeriodo()
        {
            using (var w = new Work(fixture))
            {
                // Two determinations are made, on 10 and 12 March at 15:30, with plates ZZZ10 and
                // ZZZ12 and moisture 10.5 and 12.5.
                new DeterminacaoDeUmidadeRepository().SalvaDeterminacoes(new[] { 10, 12 }.Select(dia => new DeterminacaoDeUmidadeDTO { DataEHora = new DateTime(2024, 3, dia, 15, 30, 0), PlacaDoVeiculo = "ZZZ" + dia, Umidade = dia + 0.5m }));
                w.Db.SubmitChanges();

                // The range from 10 to 11 March includes the 15:30 reading on the 10th and leaves
                // out the 12th. The ZZZ filter ignores rows other tests may have in the range.
                var doDia = new DeterminacaoDeUmidadeRepository().ListaDeterminacoes(new DateTime(2024, 3, 10), new DateTime(2024, 3, 11)).Single(d => d.PlacaDoVeiculo.StartsWith("ZZZ"));
                Assert.Equal(10.5m, doDia.Umidade);
                new DeterminacaoDeUmidadeRepository().ExcluiDeterminacao(doDia.Id);
                w.Db.SubmitChanges();
                // Deleting an Id that is already gone must throw.
                Assert.Throws<Exception>(() => new DeterminacaoDeUmidadeRepository().ExcluiDeterminacao(doDia.Id));
            }
        }

        [Fact]
        public void ClassificacoesDaPesagemComOsDescontos()
        {
            using (var w = new Work(fixture))
            {
                // The item holds a reading of 16 with a 2.4% discount of 720. The listing by
                // pesagem must return it with its items attached.
                var classificacao = new ClassificacaoDeProdutoBO { IdPesagem = 901, IdCultura = 1, IdTabela = 2, DataEHora = new DateTime(2024, 2, 20), Tipo = "Entrada" };
                classificacao.Itens.Add(new ClassificacaoDeProdutoBO.Item { IdVariavel = 1, Leitura = 16, PercentagemDesconto = 2.4m, QuantidadeDesconto = 720 });
                new ClassificacaoDeProdutoRepository().Salva(classificacao);
                w.Db.SubmitChanges();

                var lida = new ClassificacaoDeProdutoRepository().ListaClassificacoesDaPesagem(901).Single();
                Assert.Equal(720, lida.Itens.Single().QuantidadeDesconto);
                // Another pesagem id gets an empty list, not null.
                Assert.Empty(new ClassificacaoDeProdutoRepository().ListaClassificacoesDaPesagem(902));

                // deleted: its items go
                new ClassificacaoDeProdutoRepository().Exclui(new[] { classificacao.Id });
                w.Db.SubmitChanges();
                Assert.False(w.Db.GetTable<ItemDeClassificacaoDeProdutoEntity>().Any(i => i.IdClassificacao == classificacao.Id));
            }
        }
    }
}
