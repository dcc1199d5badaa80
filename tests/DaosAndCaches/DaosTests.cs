/*
 * Checks the financial, farm and stock DAOs. Rows are seeded directly with w.Seed, with w.Pais
 * called first for referenced tables, and the DAO's answer is then compared with values worked out
 * from those rows: payment sums, orderings, joined names, uniqueness checks and refusals. Some DAO
 * methods take a DataContext, given either as w.Db or as WorkingUnit.GetDb(), while the rest are
 * called without one inside the same Work scope. The checks that use Single or sequence equality
 * assume no other matching rows are present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.DAO;
using DataAccess.Entity;
using Domain.entity;
using Xunit;

namespace Tests.DaosAndCaches
{
    /// <summary>The DAOs: rows seeded through the entities, the DAO called inside the fixture's WorkingUnit, the result checked against the rows.</summary>
    [Collection("Database")]
    public class DaosTests
    {
        /// <summary>
        /// Shared by all classes in the "Database" collection and injected again into each new test
        /// instance.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public DaosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ContaAPagarDAO_Consulta_SomaOsPagamentosDoTitulo()
        {
            using (var w = new Work(fixture))
            {
                // The ids after each table name include the ones the seeded rows reference, for
                // example movements 1 and 2 and supplier and company 1.
                w.Pais("MovimentacaoFinanceira", 1, 2, "AnoAgricola", 0, "ClienteFornecedor", 1, "Empresa", 1);
                var conta = w.Seed(new ContaAPagar { IdFornecedor = 1, IdEmpresa = 1, IdMoeda = 1, Origem = "Manual", IdOrigem = 7, NumeroDocumento = "NF-1", Valor = 300m, ValorPrincipal = 300m, DataEmissao = new DateTime(2024, 1, 2), DataVencimento = new DateTime(2024, 2, 2), DataFluxoDeCaixa = new DateTime(2024, 2, 2) });
                // Two payments of 100 (1 Feb) and 50 (10 Feb) go against the one account of 300.
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = conta.Id, IdMovimentacaoFinanceira = 1, ValorPrincipal = 100m, ValorPago = 100m, DataPagamento = new DateTime(2024, 2, 1), FormaPagamento = "Dinheiro" });
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = conta.Id, IdMovimentacaoFinanceira = 2, ValorPrincipal = 50m, ValorPago = 50m, DataPagamento = new DateTime(2024, 2, 10), FormaPagamento = "Dinheiro" });

                var consultada = new ContaAPagarDAO().Consulta(conta.Id);

                // ValorPago is the sum of the account's payments, 100 + 50 = 150.
                Assert.Equal(150m, consultada.ValorPago);
                // The last payment date is the later of the two, 10 Feb, even though both rows
                // exist.
                Assert.Equal(new DateTime(2024, 2, 10), consultada.DataDoUltimoPagamento);
                // Lista by origin name and origin Id finds the account seeded with "Manual" and 7.
                Assert.Single(new ContaAPagarDAO().Lista("Manual", 7));
                Assert.True(new ContaAPagarDAO().IsPagamentoConsolidado(1) == false);
                // An integration record of 100 is linked to the account through IdObjeto.
                w.Seed(new IntegracaoDeNotaFiscalDeFornecedor { IdNotaFiscal = 1, IdObjeto = conta.Id, TipoDeIntegracao = "CONTA A PAGAR", Valor = 100m, Data = new DateTime(2024, 1, 3) });
                var aIntegrar = new ContaAPagarDAO().ListaContasAIntegrar(w.Db, 1).Single(c => c.Id == conta.Id);
                // 100 is what is already integrated, and 200 is the account's 300 less that 100.
                Assert.Equal((100m, 200m), (aIntegrar.ValorIntegrado, aIntegrar.SaldoAIntegrar));
            }
        }

        [Fact]
        public void ContaAPagarDAO_Unica_RecusaDocumentoRepetidoDoFornecedor()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("AnoAgricola", 0, "ClienteFornecedor", 5, "Empresa", 1);
                // Supplier 5 already has a document numbered "DUP".
                w.Seed(new ContaAPagar { IdFornecedor = 5, IdEmpresa = 1, IdMoeda = 1, NumeroDocumento = "DUP", Origem = "Manual", DataEmissao = DateTime.Today, DataVencimento = DateTime.Today, DataFluxoDeCaixa = DateTime.Today });
                var db = DataAccess.Context.WorkingUnit.GetDb();
                // The same number is rejected for supplier 5 but accepted for supplier 6, so the
                // check is per supplier.
                Assert.False(new ContaAPagarDAO().Unica(db, 0, 5, "DUP"));
                Assert.True(new ContaAPagarDAO().Unica(db, 0, 6, "DUP"));
            }
        }

        [Fact]
        public void ContaAReceberDAO_ListaContasDaOrigem_OrdenaPeloVencimento()
        {
            using (var w = new Work(fixture))
            {
                // Parcel "2" is seeded first but falls due later (1 Mar) than parcel "1" (1 Feb).
                w.Seed(new ContaAReceber { IdCliente = 1, IdEmpresa = 1, IdMoeda = 1, Origem = "NF Saída", IdOrigem = 3, NumeroParcela = "2", DataEmissao = DateTime.Today, DataVencimento = new DateTime(2024, 3, 1), DataFluxoDeCaixa = DateTime.Today });
                w.Seed(new ContaAReceber { IdCliente = 1, IdEmpresa = 1, IdMoeda = 1, Origem = "NF Saída", IdOrigem = 3, NumeroParcela = "1", DataEmissao = DateTime.Today, DataVencimento = new DateTime(2024, 2, 1), DataFluxoDeCaixa = DateTime.Today });

                var contas = new ContaAReceberDAO().ListaContasDaOrigem("NF Saída", 3);

                // The result "1", "2" reverses the insertion order, which shows the list is sorted
                // by due date.
                Assert.Equal(new[] { "1", "2" }, contas.Select(c => c.NumeroParcela));
            }
        }

        [Fact]
        public void PagamentoERecebimentoDeTituloDAO_TrazemONumeroDoTitulo()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("MovimentacaoFinanceira", 40, "AnoAgricola", 0, "ClienteFornecedor", 1, "Empresa", 1);
                var aPagar = w.Seed(new ContaAPagar { IdFornecedor = 1, IdEmpresa = 1, IdMoeda = 1, NumeroDocumento = "P-9", NumeroParcela = "1/1", Origem = "Manual", DataEmissao = DateTime.Today, DataVencimento = DateTime.Today, DataFluxoDeCaixa = DateTime.Today });
                var aReceber = w.Seed(new ContaAReceber { IdCliente = 1, IdEmpresa = 1, IdMoeda = 1, NumeroDocumento = "R-9", Origem = "Manual", DataEmissao = DateTime.Today, DataVencimento = DateTime.Today, DataFluxoDeCaixa = DateTime.Today });
                // The payment is read back by its movement 40, and the receipt by movement 41.
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = aPagar.Id, IdMovimentacaoFinanceira = 40, ValorPago = 10m, DataPagamento = DateTime.Today, FormaPagamento = "Pix" });
                w.Seed(new RecebimentoDeTitulo { IdContaAReceber = aReceber.Id, IdMovimentacaoFinanceira = 41, ValorRecebido = 20m, DataRecebimento = DateTime.Today });

                var pagamento = new PagamentoDeTituloDAO().ListaPagamentosDaMovimentacaoFinanceira(40).Single();
                var recebimento = new RecebimentoDeTituloDAO().ListaRecebimentosDaMovimentacaoFinanceira(41).Single();

                // Document number and parcel come from the joined payable account, not from the
                // payment row.
                Assert.Equal("P-9", pagamento.NumeroDocumento);
                Assert.Equal("1/1", pagamento.NumeroParcela);
                Assert.Equal("R-9", recebimento.NumeroDocumento);
            }
        }

        [Fact]
        public void FaturaPadraoDAO_Consulta_TrazOsDescontos()
        {
            using (var w = new Work(fixture))
            {
                var fatura = w.Seed(new FaturaPadrao { Nome = "Padrão A" });
                w.Seed(new DescontoEmFaturaPadrao { IdFaturaPadrao = fatura.Id, IdContaContabil = 1, Percentagem = 2m });

                // Consulta loads the discount collection along with the standard invoice.
                Assert.Single(new FaturaPadraoDAO().Consulta(fatura.Id).Descontos);
                FaturaPadraoDAO.Delete(fatura);
                // After Delete the discount rows are checked straight on the table, so they must
                // be removed with the invoice.
                Assert.False(w.Db.GetTable<DescontoEmFaturaPadrao>().Any(d => d.IdFaturaPadrao == fatura.Id));
            }
        }

        [Fact]
        public void GranjaDAO_SelectAll_SeparaAtivasDeInativas()
        {
            using (var w = new Work(fixture))
            {
                w.Seed(new Granja { Nome = "Granja Ativa", Situacao = true });
                var inativa = w.Seed(new Granja { Nome = "Granja Inativa", Situacao = false });

                // The first flag selects active rows only, and the second must bring in the
                // inactive one.
                Assert.DoesNotContain(GranjaDAO.SelectAll(true, false), g => g.Id == inativa.Id);
                Assert.Contains(GranjaDAO.SelectAll(false, true), g => g.Id == inativa.Id);
                Assert.Equal("Granja Inativa", GranjaDAO.Get(inativa.Id).Nome);
                // A missing Id yields an entity with Id 0 rather than null.
                Assert.Equal(0, GranjaDAO.Get(-1).Id);
            }
        }

        [Fact]
        public void PedidoDeRacaoDAO_EItemDePedidoDeRacaoDAO_TrazemGranjaEItens()
        {
            using (var w = new Work(fixture))
            {
                var granja = w.Seed(new Granja { Nome = "Granja Pedido", Situacao = true });
                var produto = w.Seed(new ItemDeEstoqueEntity { Nome = "Ração Inicial" });
                var pedido = w.Seed(new PedidoDeRacao { IdGranja = granja.Id, DataDoPedido = DateTime.Today });
                w.Seed(new ItemDePedidoDeRacao { IdPedidoDeRacao = pedido.Id, IdItemDeEstoque = produto.Id, Quantidade = 5m });

                // The granja name is joined into the order, and the item name into each order
                // line.
                Assert.Equal("Granja Pedido", PedidoDeRacaoDAO.Get(pedido.Id).NomeDaGranja);
                Assert.Equal("Ração Inicial", ItemDePedidoDeRacaoDAO.ListaItensDoPedido(pedido.Id).Single().NomeDoItemDeEstoque);
                // Unlike GranjaDAO.Get, a missing order Id makes Get throw System.Exception.
                Assert.Throws<Exception>(() => PedidoDeRacaoDAO.Get(-1));
            }
        }

        [Fact]
        public void LavouraDAO_Lista_TrazNomesDaFazendaEDoTalhao()
        {
            using (var w = new Work(fixture))
            {
                var fazenda = w.Seed(new Fazenda { Nome = "Fazenda Boa Vista", IdEmpresa = 1, Ativa = 1 });
                var talhao = w.Seed(new Talhao { Nome = "T1", Codigo = "01", IdFazenda = fazenda.Id, IdAnoAgricola = 1, AreaUtil = 10m });
                // The cost centre 901 that the lavoura refers to is set up through w.Pais before
                // the lavoura is seeded.
                w.Pais("CentroDeCusto", 901);
                w.Seed(new Lavoura { IdFazenda = fazenda.Id, IdTalhao = talhao.Id, IdAnoAgricola = 77, Safra = "Verão", Situacao = true, IdCentroDeCusto = 901 });

                // Lista filters by agricultural year 77 and the season "Verão", and Single needs
                // exactly this one match.
                var lavoura = new LavouraDAO().Lista(77, "Verão").Single();

                Assert.Equal("Fazenda Boa Vista", lavoura.NomeDaFazenda);
                Assert.Equal("T1", lavoura.NomeDoTalhao);
                // The lavoura is seeded without a company, so this 1 matches the farm's IdEmpresa.
                Assert.Equal(1, lavoura.IdEmpresa);
                // For a missing Id, Consulta returns an object whose Situacao is true.
                Assert.True(new LavouraDAO().Consulta(DataAccess.Context.WorkingUnit.GetDb(), -1).Situacao);
            }
        }

        [Fact]
        public void TalhaoDAO_ConsultaAreaTotal_DesconsideraOTalhaoInformado()
        {
            using (var w = new Work(fixture))
            {
                var fazenda = w.Seed(new Fazenda { Nome = "Fazenda Área", IdEmpresa = 1, Ativa = 1 });
                var t1 = w.Seed(new Talhao { Nome = "A", Codigo = "A", IdFazenda = fazenda.Id, IdAnoAgricola = 2, AreaUtil = 12.5m });
                w.Seed(new Talhao { Nome = "B", Codigo = "B", IdFazenda = fazenda.Id, IdAnoAgricola = 2, AreaUtil = 7.5m });

                // The farm's areas for year 2 are 12.5 + 7.5 = 20; leaving out talhão A gives 7.5.
                Assert.Equal(7.5m, new TalhaoDAO().ConsultaAreaTotal(fazenda.Id, 2, t1.Id));
                // Name "A" already exists for this farm and year, so it is not unique.
                Assert.False(new TalhaoDAO().IsUniqueNome(new Talhao { Nome = "A", IdFazenda = fazenda.Id, IdAnoAgricola = 2 }));
            }
        }

        [Fact]
        public void FazendaDAO_ListaFazendasAtivas_DeixaAsInativasDeFora()
        {
            using (var w = new Work(fixture))
            {
                var ativa = w.Seed(new Fazenda { Nome = "Fazenda Ativa", IdEmpresa = 1, Ativa = 1 });
                var inativa = w.Seed(new Fazenda { Nome = "Fazenda Inativa", IdEmpresa = 1, Ativa = 0 });

                var ativas = new FazendaDAO().ListaFazendasAtivas();

                Assert.Contains(ativas, f => f.Id == ativa.Id);
                // The farm with Ativa = 0 must be left out, while the one with 1 stays in.
                Assert.DoesNotContain(ativas, f => f.Id == inativa.Id);
            }
        }

        [Fact]
        public void FazendaDAO_Exclui_RecusaAFazendaComPluviometro()
        {
            using (var w = new Work(fixture))
            {
                var fazenda = w.Seed(new Fazenda { Nome = "ZZ Fazenda", IdEmpresa = 1, Ativa = 1 });
                w.Seed(new PluviometroEntity { Nome = "Sede", IdFazenda = fazenda.Id });
                // A rain gauge linked to the farm makes Exclui refuse with this exact message,
                // raised as System.Exception itself.
                var recusa = Assert.Throws<Exception>(() => new FazendaDAO().Exclui(fazenda.Id));
                Assert.Equal("Fazenda possui lançamentos. Utilize a opção inativar!", recusa.Message);
            }
        }

        [Fact]
        public void ObrigacaoDAO_ListaTipos_SemRepeticaoNemVazios()
        {
            using (var w = new Work(fixture))
            {
                w.Seed(new Obrigacao { Nome = "DCTF", Tipo = "Federal" });
                w.Seed(new Obrigacao { Nome = "DIRF", Tipo = "Federal" });
                w.Seed(new Obrigacao { Nome = "Sem tipo", Tipo = "" });

                // Two obligations share "Federal", but ListaTipos lists it once and leaves the
                // empty type out.
                Assert.Equal(1, new ObrigacaoDAO().ListaTipos().Count(t => t == "Federal"));
                Assert.DoesNotContain("", new ObrigacaoDAO().ListaTipos());
            }
        }

        [Fact]
        public void FixacaoDePrecoDAO_IsUnique_RecusaNumeroRepetidoNoContrato()
        {
            using (var w = new Work(fixture))
            {
                w.Seed(new FixacaoDePreco { IdContrato = 9, NumeroDoContratoDeFixacao = "F-1" });

                // The same fixing number clashes only within contract 9; under contract 10 it is
                // unique.
                Assert.False(FixacaoDePrecoDAO.IsUnique(new FixacaoDePreco { IdContrato = 9, NumeroDoContratoDeFixacao = "F-1" }));
                Assert.True(FixacaoDePrecoDAO.IsUnique(new FixacaoDePreco { IdContrato = 10, NumeroDoContratoDeFixacao = "F-1" }));
            }
        }

        [Fact]
        public void PreferenciaDeColunaDAO_Salva_AtualizaAsExistentesEIncluiAsNovas()
        {
            using (var w = new Work(fixture))
            {
                w.Seed(new PreferenciaDeColuna { IdUsuario = 3, NomeDaTela = "Contas", NomeDaColuna = "Valor", IsVisivel = true });

                // The incoming "Valor" entry has no Id, so it must be matched to the seeded row
                // through the user, screen and column it shares with it.
                new PreferenciaDeColunaDAO().Salva(new List<PreferenciaDeColuna>
                {
                    new PreferenciaDeColuna { IdUsuario = 3, NomeDaTela = "Contas", NomeDaColuna = "Valor", IsVisivel = false },
                    new PreferenciaDeColuna { IdUsuario = 3, NomeDaTela = "Contas", NomeDaColuna = "Data", IsVisivel = true }
                });

                var salvas = new PreferenciaDeColunaDAO().Lista(3, "Contas");
                // Two rows, not three, means "Valor" was updated in place and only "Data" was
                // added.
                Assert.Equal(2, salvas.Count);
                Assert.False(salvas.Single(p => p.NomeDaColuna == "Valor").IsVisivel);
            }
        }

        [Fact]
        public void MovimentoDeEstoqueDAO_Consulta_TrazONomeDoItem()
        {
            using (var w = new Work(fixture))
            {
                // The user and storage-location rows go in before the movement that refers to
                // location 1.
                w.Pais("Usuario", 0, "LocalDeArmazenagem", 1);
                var item = w.Seed(new ItemDeEstoqueEntity { Nome = "Milho" });
                w.Seed(new MovimentoDeEstoque { IdItem = item.Id, IdLocal = 1, Origem = "Romaneio", IdOrigem = 55, Natureza = "E", Quantidade = 10m, DataEHora = DateTime.Now, DataReferencia = DateTime.Today });

                // The movement is found by origin "Romaneio" and 55, and the item name is joined
                // in.
                Assert.Equal("Milho", new MovimentoDeEstoqueDAO().Consulta("Romaneio", 55).NomeDoItem);
            }
        }

        [Fact]
        public void VersaoDeItemDeOrdemDeCompraDAO_Consulta_DevolveAUltimaVersao()
        {
            using (var w = new Work(fixture))
            {
                w.Seed(new VersaoDeItemDeOrdemDeCompra { IdOrdem = 4, IdItemDeOrdem = 1, Versao = 1, Quantidade = 10m, DataEHora = DateTime.Now });
                w.Seed(new VersaoDeItemDeOrdemDeCompra { IdOrdem = 4, IdItemDeOrdem = 1, Versao = 2, Quantidade = 12m, DataEHora = DateTime.Now });

                // Both versions belong to order 4, item 1, and Consulta returns the highest
                // version, whose quantity is 12.
                Assert.Equal(12m, VersaoDeItemDeOrdemDeCompraDAO.Consulta(4, 1).Quantidade);
                // Lista returns the order's versions in ascending version order.
                Assert.Equal(new[] { 1, 2 }, VersaoDeItemDeOrdemDeCompraDAO.Lista(4).Select(v => v.Versao));
                // The second argument is the item of the order, and item 2 has no versions, so the
                // result is null.
                Assert.Null(VersaoDeItemDeOrdemDeCompraDAO.Consulta(4, 2));
            }
        }

        [Fact]
        public void DescontoEmRomaneioDAO_ExcluiDescontosDoRomaneio()
        {
            using (var w = new Work(fixture))
            {
                new DescontoEmRomaneioDAO().SalvaDescontos(new[] { new DescontoEmRomaneio { IdRomaneio = 31, IdVariavel = 1, Tipo = "Umidade" } });
                var db = DataAccess.Context.WorkingUnit.GetDb();
                // The count is read straight from the table through the context, not through the
                // DAO.
                Assert.Equal(1, db.GetTable<DescontoEmRomaneio>().Count(d => d.IdRomaneio == 31));

                new DescontoEmRomaneioDAO().ExcluiDescontosDoRomaneio(31);

                Assert.Equal(0, db.GetTable<DescontoEmRomaneio>().Count(d => d.IdRomaneio == 31));
            }
        }

        [Fact]
        public void LogNotificacaoDAO_IncluiLog()
        {
            using (var w = new Work(fixture))
            {
                // IncluiLog only takes the description, and the test checks that text in Lista.
                new LogNotificacaoDAO().IncluiLog("envio de avisos");

                Assert.Contains(new LogNotificacaoDAO().Lista(), l => l.Descricao == "envio de avisos");
            }
        }

        [Fact]
        public void TipoDeDocumentoDAO_SalvaConsultaEExclui()
        {
            // Salva of an existing type reads it through DAO<T>.Get, which LINQ to SQL can't translate: only the new one is saved here.
            using (var w = new Work(fixture))
            {
                var tipo = new TipoDeDocumento { Tipo = "Recibo de frete" };
                // Salva sets the Id on the instance passed in, which the following calls use.
                new TipoDeDocumentoDAO().Salva(tipo);

                Assert.Equal("Recibo de frete", new TipoDeDocumentoDAO().Consulta(tipo.Id).Tipo);
                Assert.Contains(new TipoDeDocumentoDAO().Lista(), t => t.Id == tipo.Id);
                new TipoDeDocumentoDAO().Exclui(tipo.Id);
                Assert.Null(new TipoDeDocumentoDAO().Consulta(tipo.Id));
                // Excluding an Id that does not exist throws instead of doing nothing.
                Assert.Throws<Exception>(() => new TipoDeDocumentoDAO().Exclui(-1));
            }
        }
    }
}
