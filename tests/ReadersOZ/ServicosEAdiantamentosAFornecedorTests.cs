/*
 * Checks four readers over services and supplier advances, each against rows seeded through a
 * Work. The first two give monthly summaries of service invoices and service receipts. The third
 * gives the invoices cancelled after a given transaction along with the highest invoice number,
 * and the fourth gives the services a client still has to invoice. The last test checks the
 * summary of a company's advances to a supplier. Results of readers that take no filter are
 * narrowed afterwards to the seeded company or number range, so rows outside the test do not
 * change the outcome.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Domain.entity;
using Xunit;
using static Tests.ReadersOZ.VendasEAdiantamentosTests;

namespace Tests.ReadersOZ
{
    /// <summary>Readers O to Z over services and supplier advances: monthly summaries of service invoices and receipts, cancelled
    /// invoices for the fleet system, services to invoice and the summary of advances to a supplier.</summary>
    [Collection("Database")]
    public class ServicosEAdiantamentosAFornecedorTests
    {
        private readonly DatabaseFixture fixture;

        public ServicosEAdiantamentosAFornecedorTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ResumosDeNotasERecibosDeServicosPorEmpresaEMes()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "OZ Serviços" });
                // Two invoices fall in January and one in March, with the March invoice seeded
                // first.
                foreach (var mes in new[] { 3, 1, 1 })
                    w.Seed(new NotaFiscalDeServicosEntity { IdEmpresa = empresa.Id, IdCliente = 1, NumeroDaNota = 987830 + mes, DataDeEmissao = new DateTime(2024, mes, 10) });
                foreach (var dia in new[] { 5, 20 })
                    w.Seed(new ReciboDeServicosEntity { IdEmpresa = empresa.Id, IdCliente = 1, DataDeEmissao = new DateTime(2024, 2, dia), DataDeVencimento = new DateTime(2024, 3, 1) });

                var notas = SemCaches(w, () => new ResumoDeNotasFiscaisDeServicosReader().ListaResumos()).Where(r => r.IdEmpresa == empresa.Id).ToList();
                var recibos = SemCaches(w, () => new ResumoDeRecibosDeServicosReader().ListaResumos()).Where(r => r.IdEmpresa == empresa.Id).ToList();
                // Each company and month appears once, in ascending order: the two January
                // invoices collapse into one row, and March follows.
                Assert.Equal(new[] { (2024, 1), (2024, 3) }, notas.Select(r => (r.Ano, r.Mes)));
                // Receipts issued on 5 and 20 February give a single February row.
                Assert.Equal(new[] { (2024, 2) }, recibos.Select(r => (r.Ano, r.Mes)));
                Assert.Equal("OZ Serviços", notas[0].NomeDaEmpresa);
            }
        }

        [Fact]
        public void NotasCanceladasDepoisDaUltimaTransacaoEUltimoNumero()
        {
            using (var w = new Work(fixture))
            {
                // Seeds an invoice and a CANCELAMENTO transaction that points at it; the reader's
                // starting id refers to such a transaction.
                TransacaoRealizada cancela(int numero, DateTime? cancelamento)
                {
                    var nota = w.Seed(new NotaFiscalDeServicosEntity { IdEmpresa = 1, IdCliente = 1, NumeroDaNota = numero, DataDeEmissao = new DateTime(2024, 4, 1), DataDoCancelamento = cancelamento });
                    return w.Seed(new TransacaoRealizada { Tela = "NOTAS FISCAIS DE SERVIÇOS", Transacao = "CANCELAMENTO", IdOrigem = nota.Id, DataEHora = DateTime.Now });
                }
                var anterior = cancela(98765001, new DateTime(2024, 4, 2));
                cancela(98765002, new DateTime(2024, 4, 3));
                // This invoice has a cancellation transaction but no cancellation date.
                cancela(98765003, null);
                cancela(98765004, new DateTime(2024, 4, 4));

                var reader = new RetornoClienteFrotasReader();
                // Starting after the first transaction drops 98765001, and 98765003 is dropped for
                // its missing cancellation date, which leaves 002 and 004. The numbers come back
                // as strings and are filtered by prefix to this test's rows.
                Assert.Equal(new[] { "98765002", "98765004" }, reader.ListaNotasCanceladasParaRetornoDORNEVO(anterior.Id).Where(n => n.StartsWith("987650")).OrderBy(n => n));
                // 98765004 is the highest number seeded here.
                Assert.Equal(98765004, reader.ConsultaNumeroDaUltimaNota());
            }
        }

        [Fact]
        public void ServicosAFaturarDoClientePorEmpresaDataEOrigem()
        {
            using (var w = new Work(fixture))
            {
                var a = w.Seed(new EmpresaEntity { Nome = "OZ A" });
                var b = w.Seed(new EmpresaEntity { Nome = "OZ B" });
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "OZ Cliente", IsCliente = true, Ativo = true });
                var outro = w.Seed(new ClienteFornecedorEntity { Nome = "OZ Outro", IsCliente = true, Ativo = true });
                int recibo(EmpresaEntity empresa, int dia, decimal valor)
                {
                    // Each receipt carries a discount of 1 and a single item worth valor + 1, so
                    // its net amount is valor.
                    var r = w.Seed(new ReciboDeServicosEntity { IdEmpresa = empresa.Id, IdCliente = cliente.Id, DataDeEmissao = new DateTime(2024, 8, dia), DataDeVencimento = new DateTime(2024, 9, dia), ValorDoDesconto = 1m });
                    w.Seed(new ItemDeReciboDeServicosEntity { IdRecibo = r.Id, Valor = valor + 1m });
                    return r.Id;
                }
                int nota(EmpresaEntity empresa, ClienteFornecedorEntity c, int dia, decimal valor) => w.Seed(new NotaFiscalDeServicosEntity
                    { IdEmpresa = empresa.Id, IdCliente = c.Id, NumeroDaNota = dia, DataDeEmissao = new DateTime(2024, 8, dia), ValorTotalBruto = valor, ValorTotalLiquido = valor }).Id;
                var primeiro = recibo(b, 1, 10m);
                var segundo = recibo(a, 9, 20m);
                var terceiro = nota(a, cliente, 9, 30m);
                // This invoice belongs to another client and must not appear.
                nota(a, outro, 2, 40m);
                var fatura = w.Seed(new FaturaEntity { IdEmpresa = a.Id, IdCliente = cliente.Id, DataDeEmissao = new DateTime(2024, 8, 10) });
                // This 50 invoice is already referenced by a FaturaEntity item of type NOTA FISCAL
                // DE SERVIÇOS, so it is left out.
                w.Seed(new ItemDeFaturaEntity { IdFatura = fatura.Id, TipoDeOrigem = "NOTA FISCAL DE SERVIÇOS", IdOrigem = nota(a, cliente, 3, 50m) });

                var servicos = SemCaches(w, () => new ServicoAFaturarReader().Lista(cliente.Id));
                // OZ A comes before OZ B even though OZ B's receipt is dated earlier. Within OZ A,
                // on 9 August, the invoice comes before the receipt.
                Assert.Equal(new[] { terceiro, segundo, primeiro }, servicos.Select(s => s.IdOrigem));
                // 30 + 20 + 10 = 60; neither the other client's 40 nor the already billed 50
                // counts.
                Assert.Equal(60m, servicos.Sum(s => s.ValorAFaturar));
            }
        }

        [Fact]
        public void SumarioDeAdiantamentosAoFornecedorAOutrosCnpjsEDeOutrasEmpresas()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "OZ Adiantadora" });
                var outra = w.Seed(new EmpresaEntity { Nome = "OZ Outra" });
                // The three suppliers share one CNPJ root and differ only in their branch digits.
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "OZ Cerealista", Juridica = true, Cnpj = "98.765.432/0001-10", IsFornecedor = true, Ativo = true });
                var filial = w.Seed(new ClienteFornecedorEntity { Nome = "OZ Cerealista Filial", Juridica = true, Cnpj = "98.765.432/0002-00", IsFornecedor = true, Ativo = true });
                var quitada = w.Seed(new ClienteFornecedorEntity { Nome = "OZ Cerealista Quitada", Juridica = true, Cnpj = "98.765.432/0003-81", IsFornecedor = true, Ativo = true });
                ContaDeAdiantamentoEntity contaDe(EmpresaEntity e, ClienteFornecedorEntity titular, params (string Natureza, decimal Valor)[] movimentos)
                {
                    var c = w.Seed(new ContaDeAdiantamentoEntity { IdEmpresa = e.Id, IdTitular = titular.Id, Nome = "Adto " + titular.Nome, IdContaContabil = 987851, Ativa = true });
                    foreach (var m in movimentos)
                        w.Seed(new Adiantamento { IdContaDeAdiantamento = c.Id, Natureza = m.Natureza, Valor = m.Valor, Tipo = "Adiantamento", Data = new DateTime(2024, 8, 1), DataEHora = new DateTime(2024, 8, 1), IdUsuario = 1 });
                    return c;
                }
                var conta = contaDe(empresa, fornecedor, ("DEBITO", 100m), ("DEBITO", 50m));
                contaDe(empresa, filial, ("DEBITO", 30m));
                contaDe(outra, fornecedor, ("DEBITO", 20m));
                // This account's debit and credit of 10 cancel each other out.
                contaDe(empresa, quitada, ("DEBITO", 10m), ("CREDITO", 10m));

                var sumario = SemCaches(w, () => new SumarioDeAdiantamentosAFornecedorReader().ConsultaSumario(empresa.Id, fornecedor.Id));
                Assert.Equal((987851, conta.Id), (sumario.IdContaContabil, sumario.IdContaDeAdiantamento));
                // 150 is 100 + 50 on the company's own account for this supplier, 30 is the branch
                // supplier's account, and 20 is the same supplier's account at the other company.
                Assert.Equal((150m, 30m, 20m), (sumario.ValorAdiantamentosAoFornecedor, sumario.ValorAdiantamentosAOutrosCnpjs, sumario.ValorAdiantamentosDeOutrasEmpresas));
                // Only the branch appears among the other CNPJs; the supplier whose balance is
                // zero does not.
                Assert.Equal(filial.Id, sumario.AdiantamentosAOutrosCnpjs.Single().IdFornecedor);
                // An unknown supplier id throws a plain Exception, which Assert.Throws matches
                // only by exact type, and the exception carries this message.
                var erro = Assert.Throws<Exception>(() => SemCaches(w, () => new SumarioDeAdiantamentosAFornecedorReader().ConsultaSumario(empresa.Id, 987854)));
                Assert.Equal("Fornecedor não encontrado!", erro.Message);
            }
        }
    }
}
