using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.Compras;
using Domain.entity;
using Xunit;

namespace Tests.ReadersDN
{
    /// <summary>Readers D to N over billing and transport: invoices of a month, billable items of a work order, MDF-e manifests.</summary>
    [Collection("Database")]
    public class FaturamentoEManifestosTests
    {
        private readonly DatabaseFixture fixture;

        public FaturamentoEManifestosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void FaturasDoMesComVencimentosOrdenadosEProdutosSomados()
        {
            using (var w = new Work(fixture))
            {
                var empresa = AtivosELavourasTests.Empresa(w);
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "DN Comprador", IsCliente = true, Ativo = true });
                FaturaEntity fatura(int mes, int dia) => w.Seed(new FaturaEntity { IdEmpresa = empresa, IdCliente = cliente.Id, DataDeEmissao = new DateTime(2033, mes, dia), ValorTotalBruto = 100m, ValorTotalLiquido = 90m, Observacoes = "", TipoDeFatura = "Venda" });
                var marco = fatura(3, 10);
                var outra = fatura(3, 20);
                fatura(4, 1);
                void parcela(FaturaEntity f, int mes) => w.Seed(new ContaAReceber { IdCliente = cliente.Id, IdEmpresa = empresa, IdMoeda = 1, Origem = "Fatura", Tipo = "Titulo", IdFatura = f.Id, DataEmissao = f.DataDeEmissao, DataVencimento = new DateTime(2033, mes, 1), DataFluxoDeCaixa = f.DataDeEmissao, NumeroDocumento = "F", ValorPrincipal = 45m });
                parcela(marco, 6);
                parcela(marco, 5);
                void venda(FaturaEntity f, string produto, decimal quantidade) => w.Db.ExecuteCommand("INSERT INTO view_VendaFaturada (IdFatura, IdEmpresa, IdCliente, DataDeEmissao, DataDeVencimento, Discriminacao, AbreviaturaDaUnidadeDeMedida, QuantidadeConfirmada) VALUES ({0}, {1}, {2}, {3}, {3}, {4}, 'sc', {5})", f.Id, empresa, cliente.Id, f.DataDeEmissao, produto, quantidade);
                venda(marco, "Soja", 10m);
                venda(marco, "Soja", 5m);
                venda(outra, "Milho", 7m);

                var faturas = AtivosELavourasTests.SemCaches(w, () => new FaturasReader().ListaFaturas(2033, 3));
                Assert.Equal(new[] { marco.Id, outra.Id }, faturas.Faturas.Select(f => f.Id).OrderBy(i => i));
                var primeira = faturas.Faturas.Single(f => f.Id == marco.Id);
                Assert.Equal(new[] { new DateTime(2033, 5, 1), new DateTime(2033, 6, 1) }, primeira.Vencimentos);
                Assert.Equal(15m, primeira.Produtos.Single().Quantidade);
                Assert.Equal("DN Comprador", faturas.Clientes[cliente.Id].Nome);
                Assert.Empty(new FaturasReader().ListaFaturas(0, 3).Faturas);
            }
        }

        [Fact]
        public void FaturaveisDaOrdemDeServicoDoCliente()
        {
            using (var w = new Work(fixture))
            {
                void faturavel(int id, int cliente, string origem, int os, decimal valor) => w.Db.ExecuteCommand("INSERT INTO view_Faturavel (Id, IdEmpresa, IdCliente, Origem, IdOrigem, Descricao, Quantidade, ValorTotal, DataDeVencimento) VALUES ({0}, 1, {1}, {2}, {3}, 'DN', 1, {4}, {5})", id, cliente, origem, os, valor, new DateTime(2024, 1, 1));
                faturavel(987302, 987300, "Ordem de serviço", 55, 30m);
                faturavel(987301, 987300, "Ordem de serviço", 55, 20m);
                faturavel(987303, 987300, "Ordem de serviço", 56, 40m);
                faturavel(987304, 987300, "Contrato", 55, 50m);
                faturavel(987305, 987399, "Ordem de serviço", 55, 60m);

                var faturaveis = new FaturavelReader().ListaFaturaveis(new OrdemDeServicoFrotasBO { IdCliente = 987300, NumeroDaOS = 55 });
                Assert.Equal(new[] { 987301, 987302 }, faturaveis.Select(f => f.Id));
                Assert.Equal("987301", faturaveis[0].NumeroOuIdDoContrato);
            }
        }

        [Fact]
        public void MDFesDoPeriodoComCargaCondutoresEVeiculosDeTracao()
        {
            using (var w = new Work(fixture))
            {
                var empresa = AtivosELavourasTests.Empresa(w);
                MDFeEntity mdfe(int dia, string numero) => w.Seed(new MDFeEntity { IdEmpresa = empresa, IdInscricaoEstadual = 1, SituacaoMDFe = "Autorizado", SerieDoManifesto = "1", NumeroDoManifesto = numero, DataDeEmissao = new DateTime(2033, 8, dia, 15, 0, 0), SiglaDaUFInicio = "MT", SiglaDaUFFim = "PR" });
                var segundo = mdfe(20, "2");
                var primeiro = mdfe(3, "1");
                mdfe(31, "3");
                void nota(MDFeEntity m, string numero, decimal quantidade, decimal valor) => w.Seed(new NotaFiscalDeMDFeEntity { IdMDFe = m.Id, ChaveDeAcesso = "", NumeroNotaFiscal = numero, SerieNotaFiscal = "1", DataDeEmissao = m.DataDeEmissao, Quantidade = quantidade, Valor = valor });
                nota(primeiro, "10", 1000m, 2000m);
                nota(primeiro, "11", 500m, 900m);
                nota(segundo, "12", 300m, 600m);
                w.Seed(new CondutorDeMDFeEntity { IdMDFe = primeiro.Id, IdCondutor = w.Seed(new CondutorEntity { Nome = "Zeca", Cpf = "1", IsAtivo = true }).Id });
                w.Seed(new CondutorDeMDFeEntity { IdMDFe = primeiro.Id, IdCondutor = w.Seed(new CondutorEntity { Nome = "Ana", Cpf = "2", IsAtivo = true }).Id });
                void veiculo(string placa, bool tracao) => w.Seed(new VeiculoDeMDFeEntity { IdMDFe = primeiro.Id, IdVeiculo = w.Seed(new VeiculoEntity { Placa = placa, IsVeiculoDeTracao = tracao, IsAtivo = true, IdUnidadeDaFederacao = 1, Renavam = "", TipoDeRodado = "", TipoDeCarroceria = "" }).Id });
                veiculo("DNA1234", true);
                veiculo("DNR5678", false);

                var filtro = new FiltroDeMDFesDTO { IsIncluirQualquerEmpresa = true, IsIncluirQualquerInscricao = true, Periodo = new PeriodoDTO(new DateTime(2033, 8, 1), new DateTime(2033, 8, 20)) };
                var relatorio = AtivosELavourasTests.SemCaches(w, () => new MDFesReader().ListaMDFes(filtro));
                Assert.Equal(new[] { primeiro.Id, segundo.Id }, relatorio.MDFes.Select(m => m.IdMDFe));
                Assert.Equal(1500m, relatorio.MDFes[0].QuantidadeDaCarga);
                Assert.Equal("10-1, 11-1", relatorio.MDFes[0].NumerosDasNotasFiscais);
                Assert.Equal("Ana, Zeca", relatorio.MDFes[0].NomesDosCondutores);
                Assert.Equal("DNA1234", relatorio.MDFes[0].PlacasDosVeiculosDeTracao);
                Assert.Equal(3500m, relatorio.ValorTotal);
            }
        }
    }
}
