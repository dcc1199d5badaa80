/*
 * Tests three readers against the shared database. Two return receipts of receivable titles and
 * payments of payable titles within a period, each with lists of the related clients or suppliers
 * and current accounts (receipts also list companies). The third returns the tree of permissions
 * by interface element for a permissions version. The receipt and payment tests reuse one filter
 * object, changing one criterion and querying again, so each assertion depends on the filter state
 * left by the lines before it. The permissions test removes the cache for the fixture's database
 * before seeding and again in a finally block, so the reader does not use cache built before the
 * seed and the seeded rows do not stay cached afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.entity;
using Xunit;

namespace Tests.ReadersOZ
{
    /// <summary>Recebimentos e pagamentos de títulos no período, e a árvore de permissões por funcionalidade.</summary>
    [Collection("Database")]
    public class TitulosEPermissoesPorFuncionalidadeTests
    {
        private readonly DatabaseFixture fixture;

        public TitulosEPermissoesPorFuncionalidadeTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void RecebimentosDoPeriodoComComposicaoENomeDoCliente()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Empresa Titulos", Ativa = true });
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                var cc = w.Seed(new ContaCorrenteEntity { IdEmpresa = empresa.Id, Nome = "ZZ BB", IdBanco = 1, Numero = "1", TipoDeConta = "Corrente", Situacao = "Ativa" });
                var joao = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Joao", Cpf = "111.222.333-44", IsCliente = true, Ativo = true });
                var maria = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Maria", Cnpj = "12.345.678/0001-90", IsCliente = true, Ativo = true });
                // Seeds a title with 500 principal for the given client, issued in January 2024
                // and due in February, on the seeded current account.
                ContaAReceber Titulo(ClienteFornecedorEntity c) => w.Seed(new ContaAReceber
                {
                    IdEmpresa = empresa.Id, IdCliente = c.Id, IdMoeda = 1, IdAnoAgricola = 1, IdContaCorrente = cc.Id, NumeroDocumento = "ZZ" + c.Id, ValorPrincipal = 500,
                    DataEmissao = new DateTime(2024, 1, 2), DataVencimento = new DateTime(2024, 2, 2), DataFluxoDeCaixa = new DateTime(2024, 2, 2)
                });
                var tj = Titulo(joao);
                var tm = Titulo(maria);
                // The first title receives 210 on 5 February, of which 10 is interest. The second
                // receives 300 on 20 February and 200 on 20 March, the March receipt with no
                // current account.
                w.Seed(new RecebimentoDeTitulo { IdContaAReceber = tj.Id, IdContaCorrente = cc.Id, DataRecebimento = new DateTime(2024, 2, 5), ValorPrincipal = 200, ValorDosJuros = 10, ValorRecebido = 210 });
                w.Seed(new RecebimentoDeTitulo { IdContaAReceber = tm.Id, IdContaCorrente = cc.Id, DataRecebimento = new DateTime(2024, 2, 20), ValorPrincipal = 300, ValorRecebido = 300 });
                w.Seed(new RecebimentoDeTitulo { IdContaAReceber = tm.Id, DataRecebimento = new DateTime(2024, 3, 20), ValorPrincipal = 200, ValorRecebido = 200 });
                var filtro = new FiltroDeRecebimentosDeTitulosDTO
                {
                    Periodo = new PeriodoDTO(new DateTime(2024, 2, 1), new DateTime(2024, 2, 29)), IdsEmpresas = new List<int> { empresa.Id }
                };

                var fevereiro = new RecebimentosDeTitulosReader().ListaRecebimentos(filtro);
                // Only the two February receipts fall in the period: 210 + 300 = 510.
                Assert.Equal(510, fevereiro.Itens.Sum(i => i.ValorRecebido));
                Assert.Equal(new[] { "ZZ Joao", "ZZ Maria" }, fevereiro.Clientes.Select(c => c.Nome).OrderBy(n => n));
                // One current account is listed, the one both February receipts use.
                Assert.Equal("ZZ BB", Assert.Single(fevereiro.ContasCorrentes).Nome);
                Assert.Equal("ZZ Empresa Titulos", Assert.Single(fevereiro.Empresas).Nome);

                // The "Juros" composition keeps only receipts with interest, which here is only
                // tj's 210 receipt.
                filtro.Composicoes = new List<string> { "Juros" };
                Assert.Equal(tj.Id, Assert.Single(new RecebimentosDeTitulosReader().ListaRecebimentos(filtro).Itens).IdContaAReceber);
                // The emptied composition list stops filtering, so the next query is narrowed by
                // client alone.
                filtro.Composicoes.Clear();
                // These digits are stored as "12.345.678/0001-90", so the match is made without
                // the punctuation.
                filtro.NomesCpfsECnpjs = new List<string> { "12345678" };
                // Only the second client's February receipt of 300 remains.
                Assert.Equal(300, Assert.Single(new RecebimentosDeTitulosReader().ListaRecebimentos(filtro).Itens).ValorRecebido);
                // A lower-case name still matches "ZZ Maria". With ConsiderarDataFinal false the
                // end date no longer applies, so the March 200 joins the February 300 for 500.
                filtro.NomesCpfsECnpjs = new List<string> { "maria" };
                filtro.Periodo.ConsiderarDataFinal = false;
                Assert.Equal(500, new RecebimentosDeTitulosReader().ListaRecebimentos(filtro).Itens.Sum(i => i.ValorRecebido));
            }
        }

        [Fact]
        public void PagamentosDoPeriodoPorFornecedorEConta()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("AnoAgricola", 1);
                var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Empresa Pagamentos", Ativa = true });
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                var cc = w.Seed(new ContaCorrenteEntity { IdEmpresa = empresa.Id, Nome = "ZZ Caixa", IdBanco = 1, Numero = "2", TipoDeConta = "Corrente", Situacao = "Ativa" });
                var posto = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Posto", Cnpj = "11.111.111/0001-11", IsFornecedor = true, Ativo = true });
                var oficina = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Oficina", Cpf = "222.222.222-22", IsFornecedor = true, Ativo = true });
                // Seeds a payable title of the given value for the given supplier, issued 10
                // January 2024 and due 10 February.
                ContaAPagar Conta(ClienteFornecedorEntity f, decimal valor) => w.Seed(new ContaAPagar
                {
                    IdEmpresa = empresa.Id, IdFornecedor = f.Id, IdMoeda = 1, IdAnoAgricola = 1, Tipo = "Titulo", NumeroDocumento = "ZZ" + valor, Valor = valor, ValorPrincipal = valor,
                    DataEmissao = new DateTime(2024, 1, 10), DataVencimento = new DateTime(2024, 2, 10), DataFluxoDeCaixa = new DateTime(2024, 2, 10)
                });
                var diesel = Conta(posto, 1000);
                var reparo = Conta(oficina, 400);
                // The diesel title is paid 600 on 10 February and 408 (400 plus a fine of 8) on 28
                // February, both from the account. The repair title is paid 380 (400 less a
                // discount of 20) on 15 February and 1 on 1 March, both with no account.
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = diesel.Id, IdContaCorrente = cc.Id, DataPagamento = new DateTime(2024, 2, 10), ValorPrincipal = 600, ValorPago = 600 });
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = diesel.Id, IdContaCorrente = cc.Id, DataPagamento = new DateTime(2024, 2, 28), ValorPrincipal = 400, ValorDaMulta = 8, ValorPago = 408 });
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = reparo.Id, DataPagamento = new DateTime(2024, 2, 15), ValorPrincipal = 400, ValorDosDescontos = 20, ValorPago = 380 });
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = reparo.Id, DataPagamento = new DateTime(2024, 3, 1), ValorPrincipal = 1, ValorPago = 1 });
                var filtro = new FiltroDePagamentosDeTitulosDTO { Periodo = new PeriodoDTO(new DateTime(2024, 2, 1), new DateTime(2024, 2, 29)), IdsEmpresas = new List<int> { empresa.Id } };

                var pagamentos = new PagamentosDeTitulosReader().ListaPagamentos(filtro);
                // February payments: 600 + 408 + 380 = 1388; the 1 paid in March is outside the
                // period.
                Assert.Equal(1388, pagamentos.Itens.Sum(i => i.ValorPago));
                Assert.Equal(posto.Cnpj, pagamentos.Fornecedores.Single(f => f.Id == posto.Id).Cnpj);
                Assert.Equal(oficina.Cpf, pagamentos.Fornecedores.Single(f => f.Id == oficina.Id).Cpf);
                // Only the account used by the two diesel payments is listed, and only those two
                // items carry its name.
                Assert.Equal("ZZ Caixa", Assert.Single(pagamentos.ContasCorrentes).Nome);
                Assert.Equal(2, pagamentos.Itens.Count(i => i.NomeDaContaCorrente == "ZZ Caixa"));

                // Restricting to the repair supplier leaves its single February payment of 380.
                filtro.IdsFornecedores = new List<int> { oficina.Id };
                Assert.Equal(380, Assert.Single(new PagamentosDeTitulosReader().ListaPagamentos(filtro).Itens).ValorPago);
                filtro.IdsFornecedores.Clear();
                // With the supplier list cleared, filtering by the account leaves the two diesel
                // payments: 600 + 408 = 1008.
                filtro.IdsContasCorrentes = new List<int> { cc.Id };
                Assert.Equal(1008, new PagamentosDeTitulosReader().ListaPagamentos(filtro).Itens.Sum(i => i.ValorPago));
            }
        }

        [Fact]
        public void PermissoesPorFuncionalidadeDaVersaoPedida()
        {
            using (var w = new Work(fixture))
            {
                CacheProvider.RemoveCache(DatabaseFixture.Banco);
                try
                {
                    var menu = w.Seed(new ElementoDeInterfaceEntity { Nome = "ZZ Financeiro", Disponivel = true });
                    var contas = w.Seed(new ElementoDeInterfaceEntity { Nome = "ZZ Contas", IdElementoPai = menu.Id, Disponivel = true });
                    var caixa = w.Seed(new ElementoDeInterfaceEntity { Nome = "ZZ Caixa", IdElementoPai = menu.Id, Disponivel = true });
                    var gerente = w.Seed(new PerfilEntity { Nome = "ZZ Gerente" });
                    var operador = w.Seed(new PerfilEntity { Nome = "ZZ Operador" });
                    // Two versions are seeded: Consulta(null) is expected to read atual, and
                    // operador's grant on caixa exists only in antiga.
                    var antiga = w.Seed(new VersaoDePermissaoPorFuncionalidadeEntity { DataEHora = new DateTime(2032, 1, 1) });
                    var atual = w.Seed(new VersaoDePermissaoPorFuncionalidadeEntity { DataEHora = new DateTime(2032, 2, 1) });
                    w.Seed(new PermissaoPorFuncionalidadeEntity { IdVersao = antiga.Id, IdPerfil = operador.Id, IdElementoDeInterface = caixa.Id });
                    w.Seed(new PermissaoPorFuncionalidadeEntity { IdVersao = atual.Id, IdPerfil = gerente.Id, IdElementoDeInterface = contas.Id });

                    var arvore = new PermissoesPorFuncionalidadeReader().Consulta(null);
                    Assert.Equal(atual.Id, arvore.Versao.Id);
                    var financeiro = arvore.Permissoes.Single(p => p.IdElemento == menu.Id);
                    // The menu has no permission row of its own but counts as permitted because
                    // its child contas is permitted for gerente.
                    Assert.True(financeiro.IsPermitido);
                    var porPerfil = financeiro.Permissoes.Single(p => p.IdElemento == contas.Id).Permissoes;
                    Assert.True(porPerfil.Single(p => p.IdPerfil == gerente.Id).IsPermitido);
                    // Each child lists one entry per profile, and operador has no grant on contas
                    // in atual.
                    Assert.False(porPerfil.Single(p => p.IdPerfil == operador.Id).IsPermitido);
                    // caixa is granted only in antiga, so in atual it is not permitted.
                    Assert.False(financeiro.Permissoes.Single(p => p.IdElemento == caixa.Id).IsPermitido);

                    // Asking for antiga by id returns the older tree, where operador is allowed on
                    // caixa.
                    var velha = new PermissoesPorFuncionalidadeReader().Consulta(antiga.Id).Permissoes.Single(p => p.IdElemento == menu.Id);
                    Assert.True(velha.Permissoes.Single(p => p.IdElemento == caixa.Id).Permissoes.Single(p => p.IdPerfil == operador.Id).IsPermitido);
                    // An id with no version throws, and Assert.Throws requires exactly Exception,
                    // not a subclass.
                    Assert.Throws<Exception>(() => new PermissoesPorFuncionalidadeReader().Consulta(-1));
                }
                finally
                {
                    // Runs even when an assertion fails, so the cache never keeps the seeded
                    // permission data.
                    CacheProvider.RemoveCache(DatabaseFixture.Banco);
                }
            }
        }
    }
}
