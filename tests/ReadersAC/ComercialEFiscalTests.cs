/*
 * Integration tests for services-contract and CFOP readers. Each test seeds companies, customers,
 * contracts or fiscal codes inside a Work scope, then checks what the readers list or look up. The
 * contract test clears the cache held for the connection's database before it reads and again at
 * its end.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Xunit;

namespace Tests.ReadersAC
{
    /// <summary>Readers A to C of services contracts and fiscal codes (CFOP and their matching entry codes).</summary>
    [Collection("Database")]
    public class ComercialEFiscalTests
    {
        private readonly DatabaseFixture fixture;

        public ComercialEFiscalTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ContratosDeServicosComValorERemuneracaoDosItens()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ClienteFornecedor", 1, "Servico", 1);
                var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Empresa", Ativa = true });
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Cliente", IsCliente = true, Ativo = true });
                // Helper that seeds a contract of this company and customer covering calendar year
                // 2024; only the number and the active flag vary.
                Func<string, bool, ContratoDeServicosEntity> contrato = (numero, ativo) => w.Seed(new ContratoDeServicosEntity
                {
                    IdEmpresa = empresa.Id, IdCliente = cliente.Id, IdUnidadeDeNegocio = 1, NumeroContrato = numero, Ativo = ativo,
                    DataContratacao = new DateTime(2024, 1, 1), DataInicio = new DateTime(2024, 1, 1), DataTermino = new DateTime(2024, 12, 31)
                });
                Action<int, string, decimal> item = (idContrato, forma, valor) => w.Seed(new ItemDeContratoDeServicosEntity { IdContrato = idContrato, IdServico = 1, FormaDeRemuneracao = forma, ValorTotal = valor, DiaDeVencimento = 10, IdSacado = 1, IdContaDeReceita = 1 });
                var a = contrato("ZZ-1", true); var b = contrato("ZZ-2", true); var c = contrato("ZZ-3", false);
                // ZZ-1 has two fixed-fee items, 100 + 50 = 150. ZZ-2 has one hourly and one fixed
                // item, 10 + 20 = 30. The inactive ZZ-3 has a single hourly item of 5.
                item(a.Id, "Mensalidade fixa", 100); item(a.Id, "Mensalidade fixa", 50);
                item(b.Id, "Por hora", 10); item(b.Id, "Mensalidade fixa", 20);
                item(c.Id, "Por hora", 5);

                DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
                // ListaContratos(true, false) must return only the two active contracts, each
                // valued at the sum of all its items. FormaDeRemuneracao of ZZ-2 joins its forms
                // with commas; the test trims and sorts them descending, so either join order
                // passes.
                var ativos = new ContratosDeServicosReader().ListaContratos(true, false).Itens.Where(i => i.IdEmpresa == empresa.Id).ToList();
                Assert.Equal(new[] { "ZZ-1", "ZZ-2" }, ativos.Select(i => i.NumeroContrato));
                Assert.Equal(new[] { 150m, 30m }, ativos.Select(i => i.Valor));
                Assert.Equal("Por hora,Mensalidade fixa", string.Join(",", ativos[1].FormaDeRemuneracao.Split(',').Select(s => s.Trim()).OrderByDescending(s => s)));

                var identificados = new ContratosDeServicosReader().ListaContratosIdentificados(new[] { a.Id, c.Id }).Itens;
                // The identified-contracts list also returns the inactive ZZ-3. ZZ-1, with only
                // fixed-fee items, is valued 0 there, while ZZ-3's hourly item gives 5, unlike the
                // active list above, which sums every item.
                Assert.Equal(0, identificados.Single(i => i.Id == a.Id).Valor);
                Assert.Equal(5, identificados.Single(i => i.Id == c.Id).Valor);
                DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
            }
        }

        [Fact]
        public void CfopDeSaidaTrazAsCorrespondentesDeEntrada()
        {
            using (var w = new Work(fixture))
            {
                w.Seed(new CfopEntity { Id = 95101, Nome = "Venda", Natureza = "SAÍDA", UtilizavelEmNFSe = true });
                w.Seed(new CfopEntity { Id = 91101, Nome = "Compra p/ industrialização", Natureza = "ENTRADA", CreditoIcms = true, CreditoIpi = true });
                w.Seed(new CfopEntity { Id = 91102, Nome = "Compra p/ comercialização", Natureza = "ENTRADA", CreditoIcms = true });
                w.Seed(new CorrespondenciaCfopEntity { Cfop = 95101, CfopCorrespondente = 91101, Atividade = "Indústria", Procedencia = "Estado" });
                w.Seed(new CorrespondenciaCfopEntity { Cfop = 95101, CfopCorrespondente = 91102, Atividade = "Comércio", Procedencia = "Estado" });
                var venda = new CfopReader().Consulta(95101);
                // Correspondents are sorted before comparing, so the reader's order does not
                // matter. GeraCreditoIpi follows each entry code's CreditoIpi flag, which is set
                // on 91101 and left unset on 91102.
                Assert.Equal(new[] { 91101, 91102 }, venda.CfopsCorrespondentes.Select(c => c.Id).OrderBy(i => i));
                Assert.True(venda.CfopsCorrespondentes.Single(c => c.Id == 91101).GeraCreditoIpi);
                Assert.False(venda.CfopsCorrespondentes.Single(c => c.Id == 91102).GeraCreditoIpi);
                // 95101 is the only code seeded with UtilizavelEmNFSe set. Lista fetches by the
                // given Ids, two here.
                Assert.Contains(new CfopReader().ListaCfopsUtilizaveisEmNFSe(), c => c.Id == 95101);
                Assert.Equal(2, new CfopReader().Lista(new[] { 95101, 91101 }).Count);
            }
        }
    }
}
