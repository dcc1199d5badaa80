using System;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataAccess.Reader;
using Domain.entity;
using Xunit;

namespace Tests.ReadersOZ
{
    /// <summary>Previsões e pagamentos a fornecedor, e as ordens de serviço do sistema de frotas com suas notas e pendências.</summary>
    [Collection("Database")]
    public class FornecedoresEFrotasTests
    {
        private readonly DatabaseFixture fixture;

        public FornecedoresEFrotasTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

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
                var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Empresa Previsoes", Ativa = true });
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Fornecedor Previsto", Ativo = true });
                var tardia = Conta(w, fornecedor.Id, "Previsao", 300m, new DateTime(2031, 5, 10), empresa.Id);
                var cedo = Conta(w, fornecedor.Id, "Previsao", 120m, new DateTime(2031, 3, 10), empresa.Id);
                Conta(w, fornecedor.Id, "Titulo", 999m, new DateTime(2031, 1, 10), empresa.Id);

                var previsoes = new PrevisoesDeContasAPagarReader().ListaPrevisoesDeFornecedor(fornecedor.Id);
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                Assert.Equal(new[] { cedo.Id, tardia.Id }, previsoes.Select(p => p.Id));
                Assert.Equal(420m, previsoes.Sum(p => p.Valor));
            }
        }

        [Fact]
        public void PagamentosAFornecedorTrazemOTotalPorFornecedorEAsNotasDaConta()
        {
            using (var w = new Work(fixture))
            {
                var a = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Alfa", Ativo = true });
                var b = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Beta", Ativo = true });
                var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Empresa", Ativa = true }).Id;
                var outra = w.Seed(new EmpresaEntity { Nome = "ZZ Outra", Ativa = true }).Id;
                var c1 = Conta(w, a.Id, "Titulo", 100m, new DateTime(2031, 2, 1), empresa);
                var c2 = Conta(w, a.Id, "Titulo", 50m, new DateTime(2031, 2, 5), empresa);
                var c3 = Conta(w, b.Id, "Titulo", 70m, new DateTime(2031, 2, 3), empresa);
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
                    w.Seed(new IntegracaoDeNotaFiscalDeFornecedor { IdNotaFiscal = nota.Id, IdObjeto = c1.Id, TipoDeIntegracao = "CONTA A PAGAR", Data = new DateTime(2031, 1, 5), Valor = 50m, ValorDoObjeto = 100m, UidFatura = Guid.NewGuid() });
                }

                var linhas = new RelatorioDePagamentosAFornecedorReader().MontaRelatorio("ZZ Empresa", new DateTime(2031, 2, 1), new DateTime(2031, 2, 20));
                Assert.Equal(new[] { true, false, false, true, false }, linhas.Select(l => l.IsGroupSummary));
                Assert.Equal(new[] { 150m, 100m, 50m, 70m, 70m }, linhas.Select(l => l.Valor));
                Assert.Equal($"ZZ Alfa ({a.Id})", linhas[0].Caption);
                Assert.Equal(new[] { "501", "502" }, linhas[1].NumeroNotaFiscal.Split(',').Select(n => n.Trim()).OrderBy(n => n));
                Assert.Equal(4, new RelatorioDePagamentosAFornecedorReader().MontaRelatorio("Todas", new DateTime(2031, 2, 1), new DateTime(2031, 2, 20)).Count(l => !l.IsGroupSummary && (l.IdFornecedor == a.Id || l.IdFornecedor == b.Id)));
            }
        }

        [Fact]
        public void OrdemDeServicoFrotasTrazAsNotasDosItensDaOrdemDeCompraEAsPendencias()
        {
            using (var w = new Work(fixture))
            {
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Prefeitura", Ativo = true });
                var uid = Guid.NewGuid();
                w.Db.ExecuteCommand("INSERT INTO view_ordemDeServicoFrotas (IdOrdemDeServico, UIdOrdemDeServico, NumeroDaOS, DataDaEntrada, IdCliente, IdOrdemDeCompra, IdItemDeOrdemDeCompraPecas, IdItemDeOrdemDeCompraServicos, ValorLiquidoOSPecas, ValorLiquidoOSServicos) VALUES (9101, {0}, 77, {1}, {2}, 9201, 9301, 9302, 400, 250)",
                    uid, new DateTime(2031, 3, 1), cliente.Id);
                NotaFiscalDeFornecedorEntity Nota(int numero, int dia, params int[] itensDaOrdem)
                {
                    var nota = w.Seed(new NotaFiscalDeFornecedorEntity { IdFornecedor = cliente.Id, NumeroNotaFiscal = numero, SerieNotaFiscal = "1", DataDeEmissao = new DateTime(2031, 3, dia), DataDeEntrada = new DateTime(2031, 3, dia), ValorLiquido = numero });
                    foreach (var item in itensDaOrdem)
                        w.Seed(new ItemDeNotaFiscalDeFornecedorEntity { IdNota = nota.Id, IdItemDeOrdemDeCompra = item, Quantidade = 1 });
                    return nota;
                }
                Nota(880, 9, 9301, 9302);  // peças e serviços na mesma nota: uma linha só
                Nota(870, 4, 9302);
                Nota(860, 2, 9999);        // item de outra ordem
                w.Db.ExecuteCommand("INSERT INTO view_pendenciaDeOrdemDeServicoDORNEVO (IdOrdem, Descricao) VALUES (9101, 'ZZ Falta o XML')");

                var ordem = new OrdemDeServicoFrotasReader().ConsultaOrdem(9101);
                Assert.Equal(77, ordem.DetalhesDaOrdem.NumeroDaOS);
                Assert.Equal("ZZ Prefeitura", ordem.DetalhesDaOrdem.NomeDoCliente);
                Assert.Equal(650m, ordem.DetalhesDaOrdem.ValorLiquidoPecas + ordem.DetalhesDaOrdem.ValorLiquidoServicos);
                Assert.Equal(new[] { 870, 880 }, ordem.Notas.Select(n => n.NumeroNotaFiscal));
                Assert.Equal("ZZ Falta o XML", Assert.Single(ordem.Pendencias));
                Assert.Equal(2, new OrdemDeServicoFrotasReader().ListaOrdens(new[] { 9101 }).Single().Notas.Count);
                Assert.Null(new OrdemDeServicoFrotasReader().ConsultaOrdem(-1));
            }
        }
    }
}
