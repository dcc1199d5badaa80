/*
 * Integration tests that seed rows through a Work bound to the shared database fixture and check
 * what the accounting and tax readers return. They cover the list and the latest lookup of
 * accounting exports, the IRPF and EFD export lists per company, the change log for a period, the
 * filtered entry list, supplier invoices with a similar number, and an item's purchase history.
 * Each test builds its own company, supplier or entries, calls one reader and asserts on order,
 * joined names, trimmed text and sums derived from the seeded values. The Database collection
 * keeps xUnit from running these tests in parallel with the other classes in that collection.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Xunit;

namespace Tests.ReadersDN
{
    /// <summary>Readers D to N over the accounting and tax records: exports, entry logs, entries, supplier invoices.</summary>
    [Collection("Database")]
    public class ContabeisEFiscaisTests
    {
        /// <summary>
        /// Database fixture that xUnit injects into every test in the Database collection; each
        /// test wraps it in its own Work inside a using block.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public ContabeisEFiscaisTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ExportacaoContabilListaEmOrdemEConsultaAUltima()
        {
            using (var w = new Work(fixture))
            {
                // The razão social is padded with spaces, so the assertion on NomeDaEmpresa below
                // requires the reader to return it trimmed.
                var empresa = w.Seed(new EmpresaEntity { Nome = "DN Agro", RazaoSocial = " DN Agro Ltda " });
                // This export is seeded first but realized on 1 March, after the one below (1
                // February). An ascending list by realization date therefore yields 5 before 12,
                // and the latest export is this one, worth 900.
                w.Seed(new ExportacaoContabilEntity { IdEmpresa = empresa.Id, DataDeRealizacao = new DateTime(2024, 3, 1), DataInicial = new DateTime(2024, 2, 1), DataFinal = new DateTime(2024, 2, 29), SistemaDeContabilidade = "Dominio", NumeroDeLancamentos = 12, ValorTotal = 900m });
                w.Seed(new ExportacaoContabilEntity { IdEmpresa = empresa.Id, DataDeRealizacao = new DateTime(2024, 2, 1), DataInicial = new DateTime(2024, 1, 1), DataFinal = new DateTime(2024, 1, 31), SistemaDeContabilidade = "Dominio", NumeroDeLancamentos = 5, ValorTotal = 300m });

                var lista = new ExportacaoContabilReader().ListaExportacoes(empresa.Id).Itens;
                Assert.Equal(new[] { 5, 12 }, lista.Select(i => i.NumeroDeLancamentos));
                Assert.All(lista, i => Assert.Equal("DN Agro Ltda", i.NomeDaEmpresa));
                // lista[1] is the export realized on 1 March, whose period ends on 29 February
                // 2024, a leap-year day.
                Assert.Equal(new DateTime(2024, 2, 29), lista[1].Periodo.DataFinal);
                Assert.Equal(900m, new ExportacaoContabilReader().ConsultaUltimaExportacao(empresa.Id).ValorTotal);
            }
        }

        [Fact]
        public void ExportacoesIRPFEEFDListamAsDaEmpresa()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "DN IRPF", RazaoSocial = "DN IRPF" });
                // The second company's export must not appear, which Assert.Single checks below.
                var outra = w.Seed(new EmpresaEntity { Nome = "DN Outra", RazaoSocial = "DN Outra" });
                w.Seed(new ExportacaoIRPFEntity { IdEmpresa = empresa.Id, DataDeRealizacao = new DateTime(2024, 5, 2), DataInicial = new DateTime(2023, 1, 1), DataFinal = new DateTime(2023, 12, 31), SistemaDeContabilidade = "LCDPR", NumeroDeLancamentos = 40, ValorTotal = 1500m });
                w.Seed(new ExportacaoIRPFEntity { IdEmpresa = outra.Id, DataDeRealizacao = new DateTime(2024, 5, 3), DataInicial = new DateTime(2023, 1, 1), DataFinal = new DateTime(2023, 12, 31), SistemaDeContabilidade = "LCDPR", NumeroDeLancamentos = 1, ValorTotal = 1m });
                // EFD exports carry a state registration id rather than a company id, so listing
                // them by empresa.Id has to go through this registration.
                var inscricao = w.Seed(new InscricaoEstadualEntity { IdEmpresa = empresa.Id, Numero = "123456", Nome = "Sede", Ativa = true });
                w.Seed(new ExportacaoEFDEntity { IdInscricaoEstadual = inscricao.Id, DataDeRealizacao = new DateTime(2024, 4, 10), CodigoFinalidade = "0", DataInicial = new DateTime(2024, 3, 1), DataFinal = new DateTime(2024, 3, 31) });
                w.Seed(new ExportacaoEFDEntity { IdInscricaoEstadual = inscricao.Id, DataDeRealizacao = new DateTime(2024, 3, 10), CodigoFinalidade = "1", DataInicial = new DateTime(2024, 2, 1), DataFinal = new DateTime(2024, 2, 29) });

                var irpf = new ExportacaoIRPFReader().ListaExportacoes(empresa.Id).Itens;
                Assert.Equal(1500m, Assert.Single(irpf).ValorTotal);
                var efd = new ExportacaoEFDReader().ListaExportacoes(empresa.Id).Itens;
                // The expected order "1" then "0" matches the realization dates (10 March before
                // 10 April) and the periods alike, so either ascending order satisfies it.
                Assert.Equal(new[] { "1", "0" }, efd.Select(e => e.CodigoFinalidade));
                Assert.All(efd, e => Assert.Equal("123456", e.NumeroDaInscricaoEstadual));
            }
        }

        [Fact]
        public void LogContabilTrazOsLancamentosAlteradosNoPeriodoInclusiveNoUltimoDia()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "DN Log", RazaoSocial = "DN Log" });
                LancamentoContabilEntity lancamento(string historico, DateTime alteradoEm) => w.Seed(new LancamentoContabilEntity
                {
                    IdEmpresa = empresa.Id, IdAnoAgricola = 1, DataReferencia = new DateTime(2030, 1, 10), Historico = historico, Valor = 10m,
                    NumeroDocumento = "1", Origem = "Manual", IdOrigem = 1, DataEHoraAtualizacao = alteradoEm
                });
                // The update times straddle February 2030: 23:00 on 31 January and one second past
                // midnight on 1 March fall outside, while 08:00 on 1 February and 18:30 on 28
                // February fall inside.
                lancamento("antes", new DateTime(2030, 1, 31, 23, 0, 0));
                lancamento("primeiro dia", new DateTime(2030, 2, 1, 8, 0, 0));
                lancamento("ultimo dia", new DateTime(2030, 2, 28, 18, 30, 0));
                lancamento("depois", new DateTime(2030, 3, 1, 0, 0, 1));

                // DataFinal is midnight of 28 February, yet the 18:30 change on that day must be
                // listed, so the reader has to treat the end date as the whole day. The report
                // takes no company, so the exact assertion also needs no other row in the database
                // to have changed in February 2030.
                var itens = new LogContabilReader().GeraRelatorio(new DateTime(2030, 2, 1), new DateTime(2030, 2, 28)).Itens;
                Assert.Equal(new[] { "primeiro dia", "ultimo dia" }, itens.Select(i => i.Historico));
                Assert.All(itens, i => Assert.Equal("DN Log", i.NomeDaEmpresa));
            }
        }

        [Fact]
        public void LancamentosContabeisFiltraEmpresasEPeriodoSoQuandoPedido()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "DN Lanc", RazaoSocial = "DN Lanc" });
                var outra = w.Seed(new EmpresaEntity { Nome = "DN Fora", RazaoSocial = "DN Fora" });
                void lancamento(int idEmpresa, DateTime data, decimal valor) => w.Seed(new LancamentoContabilEntity
                {
                    IdEmpresa = idEmpresa, IdAnoAgricola = 1, DataReferencia = data, Historico = " h ", Valor = valor,
                    NumeroDocumento = "1", Origem = "Manual", IdOrigem = 1, DataEHoraAtualizacao = data
                });
                // With the company filter only these three count. From 1 February that leaves 200
                // + 400 = 600; without the date it is 100 + 200 + 400 = 700. The other company's
                // 800 never counts.
                lancamento(empresa.Id, new DateTime(2031, 1, 5), 100m);
                lancamento(empresa.Id, new DateTime(2031, 2, 5), 200m);
                lancamento(empresa.Id, new DateTime(2031, 3, 5), 400m);
                lancamento(outra.Id, new DateTime(2031, 2, 5), 800m);

                // DataInicial only applies while IsConsiderarDataInicial is true, as the second
                // query shows by reusing this filter with the flag cleared.
                var filtro = new FiltroDeLancamentosContabeisDTO { IdsEmpresas = new[] { empresa.Id }.ToList(), DataInicial = new DateTime(2031, 2, 1), IsConsiderarDataInicial = true };
                var lancamentos = new LancamentosContabeisReader().Lista(filtro).Lancamentos;
                Assert.Equal(600m, lancamentos.Sum(l => l.Valor));
                // Historico was seeded as " h ", so each listed entry must come back trimmed.
                Assert.All(lancamentos, l => Assert.Equal("h", l.Historico));

                filtro.IsConsiderarDataInicial = false;
                Assert.Equal(700m, new LancamentosContabeisReader().Lista(filtro).Lancamentos.Sum(l => l.Valor));
            }
        }

        [Fact]
        public void NotasSemelhantesAchamNumeroDigitadoComDigitosTrocados()
        {
            using (var w = new Work(fixture))
            {
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "DN Fornecedor", IsFornecedor = true, Ativo = true });
                void nota(int numero) => w.Seed(new NotaFiscalDeFornecedorEntity
                {
                    IdFornecedor = fornecedor.Id, NumeroNotaFiscal = numero, SerieNotaFiscal = "1", DataDeEmissao = new DateTime(2024, 1, 2),
                    DataDeEntrada = new DateTime(2024, 1, 3), ValorLiquido = 50m, ValorTotalDosProdutos = 50m
                });
                // 12354 is 12345 with its last two digits swapped and must be found, while 99999
                // must not.
                nota(12345);
                nota(12354);
                nota(99999);

                // The searched number itself is also returned; the numbers are sorted before
                // comparing because the test does not rely on the reader's order.
                var semelhantes = new NotasFiscaisDeFornecedoresReader().ListaNotasSemelhantes(fornecedor.Id, 12345);
                Assert.Equal(new[] { 12345, 12354 }, semelhantes.Select(n => n.NumeroNotaFiscal).OrderBy(n => n));
                Assert.All(semelhantes, n => Assert.Equal("DN Fornecedor", n.NomeDoFornecedor));
            }
        }

        [Fact]
        public void HistoricoDeComprasDoItemMaisRecentePrimeiro()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "DN Compras", RazaoSocial = "DN Compras" });
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "Fornecedor", IsFornecedor = true, Ativo = true }).Id;
                w.Pais("ItemDeEstoque", 555, 666);
                // Each call creates its own supplier invoice through Compras.Nota with the given
                // number and entry date, plus one line at unit value 2, so ValorLiquido is the
                // quantity times 2.
                void item(int numero, DateTime entrada, int idItemDeEstoque, decimal quantidade) => w.Seed(new ItemDeNotaFiscalDeFornecedorEntity
                    { IdNota = Compras.Nota(w, fornecedor, numero, entrada, empresa.Id).Id, IdItem = idItemDeEstoque, Quantidade = quantidade, ValorUnitario = 2m, ValorLiquido = quantidade * 2m });
                // Item 555 gets 10 in January and 30 in March; the February line belongs to item
                // 666 and must be left out.
                item(1, new DateTime(2024, 1, 10), 555, 10m);
                item(2, new DateTime(2024, 3, 10), 555, 30m);
                item(3, new DateTime(2024, 2, 10), 666, 99m);

                // the allowed companies come from the cache: read it without one loaded before the company was seeded
                var itens = AtivosELavourasTests.SemCaches(w, () => new HistoricoDeComprasReader().MontaHistorico(new FiltroDoHistoricoDeComprasDTO { IdItemDeEstoque = 555 }).Itens);
                // Newest first gives 30 then 10, and the net values add up to 30 × 2 + 10 × 2 =
                // 80.
                Assert.Equal(new[] { 30m, 10m }, itens.Select(i => i.Quantidade));
                Assert.Equal(80m, itens.Sum(i => i.ValorLiquido));
            }
        }
    }
}
