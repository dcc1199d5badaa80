/*
 * Integration tests for supplier-side readers: a supplier's forecast payables, the
 * payments-to-supplier report with its group summary lines and linked invoice numbers, and fleet
 * service orders with their pending items looked up by id or Uid. The shared Conta helper seeds
 * payables whose emission date is 30 days before the due date and whose cash-flow date equals the
 * due date. Each test checks ordering, filtering and totals against values traced from the seeded
 * rows.
 */
using System;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataAccess.Reader;
using Domain.entity;
using Xunit;

namespace Tests.ReadersOZ
{
    /// <summary>Previsões e pagamentos a fornecedor, e as ordens de serviço do sistema de frotas com suas pendências.</summary>
    [Collection("Database")]
    public class FornecedoresEFrotasTests
    {
        private readonly DatabaseFixture fixture;

        public FornecedoresEFrotasTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Uses company 1 when none is given, and builds the document number from ZZ followed by
        /// the value.
        /// </summary>
        private static ContaAPagar Conta(Work w, int idFornecedor, string tipo, decimal valor, DateTime vencimento, int idEmpresa = 1) => w.Seed(new ContaAPagar
        {
            IdFornecedor = idFornecedor, IdEmpresa = idEmpresa, IdMoeda = 1, Origem = "Manual", Tipo = tipo, NumeroDocumento = "ZZ" + valor, ValorPrincipal = valor, Valor = valor,
            DataEmissao = vencimento.AddDays(-30), DataVencimento = vencimento, DataFluxoDeCaixa = vencimento
        });

        [Fact]
        public void PrevisoesDoFornecedorVemPorVencimentoSemOsTitulos()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("AnoAgricola", 0);
                var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Empresa Previsoes", Ativa = true });
                // The cache keyed by this database name is cleared right after the company is
                // seeded and again right after the read, bracketing the reader call.
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Fornecedor Previsto", Ativo = true });
                var tardia = Conta(w, fornecedor.Id, "Previsao", 300m, new DateTime(2031, 5, 10), empresa.Id);
                var cedo = Conta(w, fornecedor.Id, "Previsao", 120m, new DateTime(2031, 3, 10), empresa.Id);
                // A Titulo due earliest, in January, must not appear among the forecasts.
                Conta(w, fornecedor.Id, "Titulo", 999m, new DateTime(2031, 1, 10), empresa.Id);

                var previsoes = new PrevisoesDeContasAPagarReader().ListaPrevisoesDeFornecedor(fornecedor.Id);
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                // Due-date order puts cedo (March) before tardia (May), even though tardia was
                // seeded first. The sum 120 + 300 = 420 confirms no other row got in.
                Assert.Equal(new[] { cedo.Id, tardia.Id }, previsoes.Select(p => p.Id));
                Assert.Equal(420m, previsoes.Sum(p => p.Valor));
            }
        }

        [Fact]
        public void PagamentosAFornecedorTrazemOTotalPorFornecedorEAsNotasDaConta()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("AnoAgricola", 0, "Empresa", 1);
                var a = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Alfa", Ativo = true });
                var b = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Beta", Ativo = true });
                var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Empresa", Ativa = true }).Id;
                var outra = w.Seed(new EmpresaEntity { Nome = "ZZ Outra", Ativa = true }).Id;
                var c1 = Conta(w, a.Id, "Titulo", 100m, new DateTime(2031, 2, 1), empresa);
                var c2 = Conta(w, a.Id, "Titulo", 50m, new DateTime(2031, 2, 5), empresa);
                var c3 = Conta(w, b.Id, "Titulo", 70m, new DateTime(2031, 2, 3), empresa);
                // c4 belongs to the other company, so it is left out of the ZZ Empresa report but
                // counted under Todas.
                var c4 = Conta(w, b.Id, "Titulo", 5m, new DateTime(2031, 2, 3), outra);
                void Pagamento(ContaAPagar conta, int dia, decimal valor) => w.Seed(new PagamentoDeTitulo { IdContaAPagar = conta.Id, DataPagamento = new DateTime(2031, 2, dia), ValorPrincipal = valor, ValorPago = valor });
                Pagamento(c1, 10, 100m);
                Pagamento(c2, 12, 50m);
                Pagamento(c3, 11, 70m);
                Pagamento(c4, 11, 5m);
                Pagamento(c1, 28, 1m); // fora do período
                foreach (var numero in new[] { 501, 502 })
                {
                    var nota = w.Seed(new NotaFiscalDeFornecedorEntity { IdFornecedor = a.Id, NumeroNotaFiscal = numero, SerieNotaFiscal = "1", DataDeEmissao = new DateTime(2031, 1, 5), DataDeEntrada = new DateTime(2031, 1, 5), ValorLiquido = 100m });
                    // Both invoices, 501 and 502, are integrated with c1, so c1's report line
                    // lists both numbers.
                    w.Seed(new IntegracaoDeNotaFiscalDeFornecedor { IdNotaFiscal = nota.Id, IdObjeto = c1.Id, TipoDeIntegracao = "CONTA A PAGAR", Data = new DateTime(2031, 1, 5), Valor = 50m, ValorDoObjeto = 100m, UidFatura = Guid.NewGuid() });
                }

                var linhas = new RelatorioDePagamentosAFornecedorReader().MontaRelatorio("ZZ Empresa", new DateTime(2031, 2, 1), new DateTime(2031, 2, 20));
                // Each supplier's summary line precedes its detail lines. Alfa shows 150 (100 +
                // 50) followed by c1 and c2, then Beta shows 70 followed by c3. The 1 paid on the
                // 28th falls outside February 1–20.
                Assert.Equal(new[] { true, false, false, true, false }, linhas.Select(l => l.IsGroupSummary));
                Assert.Equal(new[] { 150m, 100m, 50m, 70m, 70m }, linhas.Select(l => l.Valor));
                Assert.Equal($"ZZ Alfa ({a.Id})", linhas[0].Caption);
                // The numbers come joined by commas in no fixed order, so they are split, trimmed
                // and sorted before comparing.
                Assert.Equal(new[] { "501", "502" }, linhas[1].NumeroNotaFiscal.Split(',').Select(n => n.Trim()).OrderBy(n => n));
                // With Todas the company filter no longer applies, so the detail lines for Alfa
                // and Beta grow to four, c4 included.
                Assert.Equal(4, new RelatorioDePagamentosAFornecedorReader().MontaRelatorio("Todas", new DateTime(2031, 2, 1), new DateTime(2031, 2, 20)).Count(l => !l.IsGroupSummary && (l.IdFornecedor == a.Id || l.IdFornecedor == b.Id)));
            }
        }

        [Fact]
        public void OrdemDeServicoFrotasSalvaTrazClienteFornecedorEPendenciasPeloIdOuUid()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ItemDeOrdemDeCompra", 9301, 9302, 9999);
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Prefeitura", Ativo = true });
                var oficina = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Oficina", Ativo = true });
                // pendente is saved with a supplier and CNPJ 99888777000166, while semFornecedor
                // is saved without a supplier.
                var pendente = OrdensDeServicosFrotasTests.SalvaOrdem(w, cliente.Id, 77, new DateTime(2031, 3, 1), oficina.Id, "99888777000166");
                var semFornecedor = OrdensDeServicosFrotasTests.SalvaOrdem(w, cliente.Id, 78, new DateTime(2031, 3, 2), null);

                var ordem = new OrdemDeServicoFrotasReader().ConsultaOrdem(pendente.Id);
                Assert.Equal((77, "ZZ Prefeitura", "ZZ Oficina"), (ordem.DetalhesDaOrdem.NumeroDaOS, ordem.DetalhesDaOrdem.NomeDoCliente, ordem.DetalhesDaOrdem.NomeDoFornecedor));
                // The net values for parts and services are checked only as a sum.
                Assert.Equal(150m, ordem.DetalhesDaOrdem.ValorLiquidoPecas + ordem.DetalhesDaOrdem.ValorLiquidoServicos);
                // The single pendency's text must contain the supplier's CNPJ.
                Assert.Contains("99888777000166", Assert.Single(ordem.Pendencias));
                Assert.Single(new OrdemDeServicoFrotasReader().ConsultaOrdem(pendente.Uid.ToString()).Pendencias);
                // Both orders, with and without a supplier, are expected to carry exactly one
                // pendency each.
                Assert.Equal(new[] { 1, 1 }, new OrdemDeServicoFrotasReader().ListaOrdens(new[] { pendente.Id, semFornecedor.Id }).Select(o => o.Pendencias.Count));
                // An unknown id is expected to yield null.
                Assert.Null(new OrdemDeServicoFrotasReader().ConsultaOrdem(-1));
            }
        }
    }
}
