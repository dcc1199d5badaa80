/*
 * Checks the financing report built from accounts-payable installments tied to financing
 * contracts. It covers which installments fall in the period, their order, the payment form taken
 * from the contract, and the sums of principal and interest. It also checks the lookup lists of
 * suppliers, agricultural years, companies and rural properties, and three filters. The local gera
 * builds the base filter for the seeded company from 1 Jan to 31 Oct 2024, lets each call adjust
 * it, and runs the reader.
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
    /// <summary>Readers O to Z over financing: the installments of the financing contracts and their filters.</summary>
    [Collection("Database")]
    public class FinanciamentosTests
    {
        private readonly DatabaseFixture fixture;

        public FinanciamentosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ParcelasDosContratosNoPeriodoComCadastrosEFiltros()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ContaCorrente", 987);
                var empresa = w.Seed(new EmpresaEntity { Nome = "OZ Agro", RazaoSocial = "OZ Agro", Ativa = true });
                var banco = w.Seed(new ClienteFornecedorEntity { Nome = "OZ Banco Rural", Cnpj = "11.111.111/0001-11", IsFornecedor = true, Ativo = true });
                var cooperativa = w.Seed(new ClienteFornecedorEntity { Nome = "OZ Cooperativa", Cnpj = "22.222.222/0001-22", IsFornecedor = true, Ativo = true });
                var ano = w.Seed(new AnoAgricolaEntity { AnoInicial = 2094, AnoFinal = 2095, AnoFormatado = "94/95", Ativo = true, DataInicial = new DateTime(2094, 7, 1), DataFinal = new DateTime(2095, 6, 30) });
                var fazenda = w.Seed(new ImovelRuralEntity { Nome = "OZ Fazenda", Matricula = "M-77" });
                ContratoDeFinanciamentoEntity contrato(string numero, ClienteFornecedorEntity credor, int? imovel) => w.Seed(new ContratoDeFinanciamentoEntity { IdEmpresa = empresa.Id, IdFornecedor = credor.Id, IdMoeda = 1, NumeroDoContrato = numero, DataDaContratacao = new DateTime(2024, 1, 1), ValorTomado = 1000m, IdImovelRural = imovel, FormaDeCobranca = "Boleto" });
                var custeio = contrato("OZ-C1", banco, fazenda.Id);
                var investimento = contrato("OZ-I1", cooperativa, null);
                ContaAPagar parcela(ContratoDeFinanciamentoEntity c, string numero, int mes, decimal valor, string cobranca = null) => w.Seed(new ContaAPagar
                {
                    IdEmpresa = empresa.Id, IdFornecedor = c?.IdFornecedor ?? banco.Id, IdMoeda = 1, IdAnoAgricola = ano.Id, Tipo = "Titulo", NumeroDocumento = numero, NumeroParcela = numero,
                    IdContratoDeFinanciamento = c?.Id, FormaDeCobranca = cobranca, DataEmissao = new DateTime(2024, 1, 1), DataVencimento = new DateTime(2024, mes, 10),
                    DataFluxoDeCaixa = new DateTime(2024, mes, 10), Valor = valor, ValorPrincipal = valor, ValorDosJurosProvisionados = valor / 10
                });
                // Inside the window and tied to a contract are p1 (March), p3 (May) and p2
                // (September), listed by due date. The December installment falls after 31 Oct,
                // and the 80 invoice has no contract.
                var p1 = parcela(custeio, "1/2", 3, 500m);
                // Only p2 has its own payment form; p1 and p3 have none and take the contract's
                // "Boleto".
                var p2 = parcela(custeio, "2/2", 9, 500m, "Débito em conta");
                var p3 = parcela(investimento, "1/1", 5, 300m);
                parcela(custeio, "fora", 12, 700m);
                parcela(null, "NF 10", 4, 80m);
                // This payment through account 987 is p1's only link to that account, and the
                // account filter relies on it.
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = p1.Id, IdContaCorrente = 987, DataPagamento = new DateTime(2024, 3, 10), ValorPrincipal = 500m, ValorPago = 550m });
                var caches = CacheProvider.RecuperaCache(w.Db.Connection.Database);
                caches.Empresas = null; // the company cache reloads with the seeded company
                RelatorioDeFinanciamentosDTO gera(Action<FiltroDoRelatorioDeFinanciamentosDTO> ajusta)
                {
                    var filtro = new FiltroDoRelatorioDeFinanciamentosDTO { Periodo = new PeriodoDTO(new DateTime(2024, 1, 1), new DateTime(2024, 10, 31)), IdsEmpresas = new List<int> { empresa.Id } };
                    ajusta(filtro);
                    return new RelatorioDeFinanciamentosReader().GeraRelatorio(filtro);
                }

                var relatorio = gera(f => { });
                Assert.Equal(new[] { p1.Id, p3.Id, p2.Id }, relatorio.Parcelas.Select(p => p.Id));
                Assert.Equal(new[] { "OZ-C1", "OZ-I1", "OZ-C1" }, relatorio.Parcelas.Select(p => p.NumeroDoContrato));
                Assert.Equal(new[] { "Boleto", "Boleto", "Débito em conta" }, relatorio.Parcelas.Select(p => p.FormaDeCobranca));
                // Principal is 500 + 300 + 500 = 1300, and interest, seeded as a tenth of each
                // value, is 50 + 30 + 50 = 130.
                Assert.Equal(1300m, relatorio.Parcelas.Sum(p => p.ValorPrincipal));
                Assert.Equal(130m, relatorio.Parcelas.Sum(p => p.ValorDosJuros));
                Assert.Equal(new[] { "OZ Banco Rural", "OZ Cooperativa" }, relatorio.Fornecedores.Select(f => f.Nome).OrderBy(n => n));
                Assert.Equal("11111111000111", relatorio.Fornecedores.Single(f => f.Id == banco.Id).Cnpj);
                Assert.Equal("94/95", relatorio.AnosAgricolas.Single().Nome);
                Assert.Equal("OZ Agro", relatorio.Empresas.Single().Nome);
                // Only the custeio contract names a rural property, so exactly one property is
                // listed.
                Assert.Equal("M-77", relatorio.Imoveis.Single().Matricula);
                // A lower-case fragment matches "OZ Cooperativa", so the name filter is a partial,
                // case-insensitive match.
                Assert.Equal(new[] { p3.Id }, gera(f => f.NomesDosFornecedores = new List<string> { "cooperat" }).Parcelas.Select(p => p.Id));
                Assert.Equal(new[] { p1.Id }, gera(f => f.IdsContasCorrentes = new List<int> { 987 }).Parcelas.Select(p => p.Id));
                // p1 and p3 count as "Boleto" here as well, through their contracts, so only p2
                // passes.
                Assert.Equal(new[] { p2.Id }, gera(f => f.FormasDeRecebimento = new List<string> { "Débito em conta" }).Parcelas.Select(p => p.Id));
                // Cleared again at the end so the company cache does not keep this test's company
                // for whatever reads it next.
                caches.Empresas = null;
            }
        }
    }
}
