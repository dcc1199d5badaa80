/*
 * Exercises the DAOs of the operations against the shared test database. Each fact opens a Work,
 * seeds the rows it needs through Work.Seed, which inserts and submits at once, and then calls the
 * DAO under test. It then asserts on the joined names, the filters and the cascading deletes.
 * Every write goes through the Work's unit of work, which is rolled back when its using block
 * ends, so seeded ids and names do not outlive the fact. The Database collection gives all facts
 * one shared DatabaseFixture and its session, and xUnit does not run facts of one collection in
 * parallel.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DataAccess.DAO;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;
using Xunit;

namespace Tests.DaosAndCaches
{
    /// <summary>The DAOs of the operations (weighing tickets, feed orders and formulas, service sheets, purchase orders, entries, advances): rows seeded, the DAO called, the joined names and filters checked.</summary>
    [Collection("Database")]
    public class OperacoesDaosTests
    {
        /// <summary>
        /// The fixture holds the session created once for the whole collection; each Work below
        /// opens a unit of work on that session.
        /// </summary>
        private readonly DatabaseFixture fixture;

        /// <summary>
        /// xUnit injects the collection's single DatabaseFixture here; this constructor runs once
        /// per fact, while the fixture itself is built only once.
        /// </summary>
        public OperacoesDaosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void RomaneioDAO_TrazProdutorEItemEOsDestinosSemLocal()
        {
            using (var w = new Work(fixture))
            {
                // The item and the producer are seeded only so that Consulta has rows to join for
                // NomeDoItemDeEstoque and NomeDoProdutor.
                var item = w.Seed(new ItemDeEstoqueEntity { Nome = "Soja em grão" });
                var produtor = w.Seed(new EmpresaEntity { Nome = "Produtor Rural" });
                // No authorization row with id 61 is seeded, so the lookup by authorization rests
                // only on this romaneio's column.
                var romaneio = w.Seed(new Romaneio { IdItemDeEstoque = item.Id, IdProdutor = produtor.Id, IdAutorizacaoDePagamentoDoFrete = 61, NomeDoLocalDeDestino = "Porto Romaneio", DataDaEntrada = DateTime.Today });

                var consultado = new RomaneioDAO().Consulta(romaneio.Id);
                Assert.Equal("Produtor Rural", consultado.NomeDoProdutor);
                Assert.Equal("Soja em grão", consultado.NomeDoItemDeEstoque);
                // Assert.Single expects that no other romaneio in the database carries
                // authorization 61.
                Assert.Single(new RomaneioDAO().ListaRomaneiosVinculadosAAutorizacaoDePagamentoDeServicos(61));
                Assert.Contains("Porto Romaneio", new RomaneioDAO().ListaLocaisDeDestino());
            }
        }

        [Fact]
        public void ViewItemDePedidoDeRacaoDAO_ListaOsItensEmAberto()
        {
            using (var w = new Work(fixture))
            {
                // Both orders are on granja 1 and dated today; only DataDeCancelamento tells them
                // apart, so the filter for open orders is the only thing that can separate them.
                var aberto = w.Seed(new PedidoDeRacao { IdGranja = 1, DataDoPedido = DateTime.Today });
                var cancelado = w.Seed(new PedidoDeRacao { IdGranja = 1, DataDoPedido = DateTime.Today, DataDeCancelamento = DateTime.Today });
                var batelada = w.Seed(new BateladaDeRacaoEntity { DataDeProducao = DateTime.Today, NumeroDaBatelada = 1, IdItemDeEstoque = 1 });
                // ToList forces the Select, so both items are inserted here. itens[0] belongs to
                // the open order because the array lists aberto first.
                var itens = new[] { aberto.Id, cancelado.Id }.Select(pedido => w.Seed(new ItemDePedidoDeRacao { IdPedidoDeRacao = pedido, IdItemDeEstoque = 1, Quantidade = 10 })).ToList();
                // Each item gets one destination of 4 out of its 10 in the same batch, which is
                // the quantity the view is expected to report as programmed.
                itens.ForEach(item => w.Seed(new DestinoDeBateladaEntity { IdBatelada = batelada.Id, IdItemDePedido = item.Id, Quantidade = 4 }));

                var doPedido = ViewItemDePedidoDeRacaoDAO.GetItensDoPedido(aberto.Id).Single();
                Assert.Equal(itens[0].Id, doPedido.IdItemDePedido);
                // The open order's item has a single destination of 4, so 4 is expected as its
                // programmed quantity.
                Assert.Equal(4, doPedido.QuantidadeProgramada);
                var emAberto = ViewItemDePedidoDeRacaoDAO.GetItensDePedidosEmAberto();
                Assert.Contains(emAberto, i => i.IdPedido == aberto.Id);
                // The cancelled order has an item and a destination like the open one, so its
                // absence here comes from its cancellation date alone.
                Assert.DoesNotContain(emAberto, i => i.IdPedido == cancelado.Id);
            }
        }

        [Fact]
        public void DescontoEmFaturaPadraoDAO_SalvaETrazAConta()
        {
            using (var w = new Work(fixture))
            {
                var conta = w.Seed(new ContaContabilEntity { Nome = "Descontos concedidos", Classificacao = "3.1.2", CodigoReduzido = 312 });
                var fatura = w.Seed(new FaturaPadrao { Nome = "Fatura com desconto" });
                // Salva takes the discounts as a BindingList plus the invoice id they belong to;
                // the discount itself carries only the account id and 3 percent.
                new DescontoEmFaturaPadraoDAO().Salva(new BindingList<DescontoEmFaturaPadrao> { new DescontoEmFaturaPadrao { IdContaContabil = conta.Id, Percentagem = 3m } }, fatura.Id);

                var desconto = new DescontoEmFaturaPadraoDAO().Lista(fatura.Id).Single();
                Assert.Equal("Descontos concedidos", desconto.NomeDaContaContabil);
                // Name and reduced code are not set on the discount, so these values can only come
                // from the seeded accounting account.
                Assert.Equal(312, desconto.CodigoReduzidoDaContaContabil);
            }
        }

        [Fact]
        public void FolhaEItemDeFolhaDeServicosDAO_TrazemEmpresaEItens()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "Prestadora" });
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "Tomador", IsCliente = true });
                // The sheet goes through FolhaDeServicosDAO.Salva, not Seed; the returned object's
                // Id is what the items are then saved under.
                var folha = new FolhaDeServicosDAO().Salva(new FolhaDeServicos { IdEmpresa = empresa.Id, DataDeAbertura = new DateTime(2024, 5, 3), Profissional = "Zé" });
                new ItemDeFolhaDeServicosDAO().Salva(new[] { new ItemDeFolhaDeServicos { IdCliente = cliente.Id, Quantidade = 2m, Valor = 80m } }, folha.Id);

                var consultada = new FolhaDeServicosDAO().Consulta(folha.Id);
                Assert.Equal("Prestadora", consultada.NomeDaEmpresa);
                Assert.Equal("Tomador", consultada.Itens.Single().NomeDoCliente);
                // Lista filters by company, year and month; the opening date of 3 May 2024 is what
                // makes the (empresa, 2024, 5) query match.
                Assert.Single(new FolhaDeServicosDAO().Lista(empresa.Id, 2024, 5));
                Assert.Contains(new FolhaDeServicosDAO().ListaResumo(), r => r.IdEmpresa == empresa.Id && r.Mes == 5 && r.NomeDaEmpresa == "Prestadora");
                // Delete is static and gets the sheet object. The check below reads the item table
                // directly through w.Db, so it expects the items to go with the sheet.
                FolhaDeServicosDAO.Delete(folha);
                Assert.False(w.Db.GetTable<ItemDeFolhaDeServicos>().Any(i => i.IdFolhaDeServicos == folha.Id));
            }
        }

        [Fact]
        public void FormulaEItemDeFormulaDeRacaoDAO_SeparamAtivasEVigentes()
        {
            using (var w = new Work(fixture))
            {
                var produto = w.Seed(new ItemDeEstoqueEntity { Nome = "Ração Crescimento" });
                var milho = w.Seed(new ItemDeEstoqueEntity { Nome = "Milho moído" });
                // Two versions of one product: version 2 active since 1 Jan 2024 with no
                // inactivation, and version 1 active from 1 Jan 2023 until 1 Jan 2024. IdUsuario
                // comes from the open context's session user.
                var ativa = w.Seed(new FormulaDeRacao { IdProduto = produto.Id, IdUsuario = w.Db.IdUsuario, Versao = 2, DataDaAtivacao = new DateTime(2024, 1, 1) });
                var inativa = w.Seed(new FormulaDeRacao { IdProduto = produto.Id, IdUsuario = w.Db.IdUsuario, Versao = 1, DataDaAtivacao = new DateTime(2023, 1, 1), DataDaInativacao = new DateTime(2024, 1, 1) });
                w.Seed(new ItemDeFormulaDeRacao { IdFormulaDeRacao = ativa.Id, IdProduto = milho.Id, Quantidade = 600m });

                // Lista(true, false) is expected to return version 2 with its product name, and to
                // leave out version 1 because it has an inactivation date.
                var ativas = new FormulaDeRacaoDAO().Lista(true, false);
                Assert.Equal("Ração Crescimento", ativas.Single(f => f.Id == ativa.Id).NomeDoProduto);
                Assert.DoesNotContain(ativas, f => f.Id == inativa.Id);
                // 1 Jun 2023 lies inside version 1's range from 1 Jan 2023 to 1 Jan 2024, so the
                // formulas in force on that date must include the now inactive version.
                Assert.Contains(new FormulaDeRacaoDAO().ListaFormulasVigentes(new DateTime(2023, 6, 1)), f => f.Id == inativa.Id);
                Assert.Equal("Milho moído", new ItemDeFormulaDeRacaoDAO().ListaItens(ativa.Id).Single().NomeDoProduto);
            }
        }

        [Fact]
        public void OrdemDeCompraDAO_ListaAsEmMoedaEstrangeiraComSaldo()
        {
            using (var w = new Work(fixture))
            {
                // Both orders are in currency 92 and differ only in the last argument given to
                // Compras.ItemDeOrdem below: 4 for comSaldo and 10 for recebida.
                var comSaldo = w.Seed(new OrdemDeCompraEntity { IdEmpresa = 1, IdMoeda = 92 });
                var recebida = w.Seed(new OrdemDeCompraEntity { IdEmpresa = 1, IdMoeda = 92 });
                foreach (var ordem in new[] { comSaldo, recebida })
                    Compras.ItemDeOrdem(w, ordem.Id, 1, 10m, 1m, ordem == comSaldo ? 4m : 10m);

                // Only comSaldo is expected back as a currency-92 order with something still to
                // receive; Lista by ids returns both orders regardless of balance.
                Assert.Equal(new[] { comSaldo.Id }, new OrdemDeCompraDAO().ListaOrdensEmMoedaEstrangeiraComSaldoAReceber(92).Select(o => o.Id));
                Assert.Equal(2, new OrdemDeCompraDAO().Lista(new[] { comSaldo.Id, recebida.Id }).Count);
            }
        }

        [Fact]
        public void PartidaContabilDAO_ListaAsDaOrigemComOClienteFornecedor()
        {
            using (var w = new Work(fixture))
            {
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "Fornecedor Contábil", IsFornecedor = true });
                var lancamento = w.Seed(new LancamentoContabilEntity { IdEmpresa = 1, Origem = "NF Entrada", IdOrigem = 808, DataReferencia = DateTime.Today, DataEHoraAtualizacao = DateTime.Now, Valor = 50m });
                // The debit carries the supplier and the credit has none. The query below filters
                // on natureza "D", so exactly one row with a supplier name is expected.
                var debito = w.Seed(new PartidaContabil { IdLancamento = lancamento.Id, IdClienteFornecedor = fornecedor.Id, IdContaContabil = 1, IdEmpresa = 1, Natureza = "D", Valor = 50m, DataReferencia = lancamento.DataReferencia });
                w.Seed(new PartidaContabil { IdLancamento = lancamento.Id, IdContaContabil = 2, IdEmpresa = 1, Natureza = "C", Valor = 50m, DataReferencia = lancamento.DataReferencia });

                Assert.Equal("Fornecedor Contábil", new PartidaContabilDAO().Lista(w.Db, "NF Entrada", 808, "D").Single().NomeDoClienteFornecedor);
                // Listing by entry ids takes both partidas of the entry, whatever their natureza.
                Assert.Equal(2, new PartidaContabilDAO().Lista(new System.Collections.Generic.List<int> { lancamento.Id }).Count);
                Assert.Equal(50m, new PartidaContabilDAO().Consulta(debito.Id).Valor);
            }
        }

        [Fact]
        public void AdiantamentoDAO_TrazAEmpresaDaContaEExclui()
        {
            using (var w = new Work(fixture))
            {
                // Company 5 is set only on the advance account, not on the advance itself.
                var conta = w.Seed(new ContaDeAdiantamentoEntity { Nome = "Adiantamento a fornecedores", IdEmpresa = 5, IdContaContabil = 1, Ativa = true });
                var adiantamento = w.Seed(new Adiantamento { IdContaDeAdiantamento = conta.Id, IdMovimentacaoFinanceira = 901, OrigemDaBaixa = "Fatura", IdOrigemDaBaixa = 12, Data = DateTime.Today, DataEHora = DateTime.Now, Valor = 100m, Natureza = "D" });

                // Looking up the advance by movement 901 must yield IdEmpresa 5, which can only
                // come from the advance's account.
                Assert.Equal(5, new AdiantamentoDAO().ConsultaAdiantamentoVinculadoAMovimentacaoFinanceira(901).IdEmpresa);
                Assert.Equal(adiantamento.Id, new AdiantamentoDAO().ConsultaBaixa("Fatura", 12).Id);
                new AdiantamentoDAO().Exclui(adiantamento);
                // After Exclui, the same origin lookup ("Fatura", 12) is expected to return null
                // instead of throwing.
                Assert.Null(new AdiantamentoDAO().ConsultaBaixa("Fatura", 12));
            }
        }

        [Fact]
        public void AutorizacaoEBateladaDAO_Consultam()
        {
            using (var w = new Work(fixture))
            {
                var autorizacao = w.Seed(new AutorizacaoDePagamentoDeServicosEntity { IdEmpresa = 1, IdFornecedor = 1, Data = DateTime.Today, TipoDeServico = "Frete", ValorAutorizado = 1200m });
                var racao = w.Seed(new ItemDeEstoqueEntity { Nome = "Ração Batelada" });
                // The batch is saved through the DAO's Salva; its number 17 is read back by
                // Consulta below.
                var batelada = new BateladaDeRacaoDAO().Salva(new BateladaDeRacaoEntity { IdItemDeEstoque = racao.Id, NumeroDaBatelada = 17, DataDeProducao = DateTime.Today, QuantidadeAProduzir = 500m });

                Assert.Equal(1200m, new AutorizacaoDePagamentoDeServicosDAO().Consulta(autorizacao.Id).ValorAutorizado);
                Assert.Equal(17, new BateladaDeRacaoDAO().Consulta(batelada.Id).NumeroDaBatelada);
                // Id -1 matches no row, and Consulta is expected to return null for it.
                Assert.Null(new BateladaDeRacaoDAO().Consulta(-1));
                w.Seed(new IngredienteDeBateladaEntity { IdBatelada = batelada.Id, IdProduto = racao.Id, Quantidade = 300m });
                w.Seed(new DestinoDeBateladaEntity { IdBatelada = batelada.Id, Quantidade = 500m });
                // One ingredient and one destination are seeded first so that the static Delete
                // has child rows to remove; both tables are then read directly.
                BateladaDeRacaoDAO.Delete(batelada);
                Assert.False(w.Db.GetTable<IngredienteDeBateladaEntity>().Any(i => i.IdBatelada == batelada.Id));
                Assert.False(w.Db.GetTable<DestinoDeBateladaEntity>().Any(d => d.IdBatelada == batelada.Id));
            }
        }
    }
}
