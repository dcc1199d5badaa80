/*
 * One integration test of FaturaReader over a company with two service contracts that use
 * different charging forms. It seeds three invoices with items, one discount and installments,
 * then checks a single-invoice query, a query by a list of ids, and the tree of years and months
 * with billing. The company's cache entry is cleared once the company is seeded, and again in a
 * finally block so the clearing also happens when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Domain.entity;
using Xunit;

namespace Tests.ReadersDN
{
    /// <summary>Readers D to N over the invoices (faturas): their items, discounts, installments and charging forms.</summary>
    [Collection("Database")]
    public class FaturasTests
    {
        private readonly DatabaseFixture fixture;

        public FaturasTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void FaturaTrazItensDescontosDuplicatasEFormasDeCobranca()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ClienteFornecedor", 1);
                try
                {
                    var empresa = w.Seed(new EmpresaEntity { Nome = "FT Agro", RazaoSocial = "FT Agro", Ativa = true });
                    // Cleared after the company is seeded, keyed by the connection's database
                    // name.
                    DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
                    ContratoDeServicosEntity contrato(string numero, string forma) => w.Seed(new ContratoDeServicosEntity
                    {
                        IdEmpresa = empresa.Id, IdCliente = 1, IdUnidadeDeNegocio = 1, NumeroContrato = numero, Ativo = true, FormaDeCobranca = forma,
                        DataContratacao = new DateTime(2024, 1, 1), DataInicio = new DateTime(2024, 1, 1), DataTermino = new DateTime(2024, 12, 31)
                    });
                    // The two contracts differ only in number and charging form. The forms reach
                    // an invoice through its items' IdContrato.
                    var boleto = contrato("FT-1", "Boleto");
                    var pix = contrato("FT-2", "Pix");
                    FaturaEntity fatura(DateTime emissao, decimal liquido) => w.Seed(new FaturaEntity { IdEmpresa = empresa.Id, IdCliente = 1, DataDeEmissao = emissao, TipoDeFatura = "Serviços", ValorTotalBruto = liquido, ValorTotalLiquido = liquido });
                    var f1 = fatura(new DateTime(2024, 3, 10), 300m);
                    var f2 = fatura(new DateTime(2024, 5, 2), 90m);
                    fatura(new DateTime(2023, 11, 20), 10m);
                    void item(int idFatura, int idContrato, decimal valor) => w.Seed(new ItemDeFaturaEntity { IdFatura = idFatura, IdContrato = idContrato, TipoDeOrigem = "CONTRATO", IdOrigem = idContrato, Especificacao = "Serviço", UnidadeDeMedida = "UN", Quantidade = 1, PrecoUnitario = valor, ValorBruto = valor, ValorLiquido = valor });
                    item(f1.Id, boleto.Id, 100m);
                    item(f1.Id, boleto.Id, 120m);
                    // f1 draws on both contracts, so its charging forms are "Boleto" and "Pix". f2
                    // uses only the Pix contract.
                    item(f1.Id, pix.Id, 80m);
                    item(f2.Id, pix.Id, 90m);
                    // A 5% discount of 15 on f1, expected back as that invoice's only discount.
                    w.Seed(new DescontoEmFaturaEntity { IdFatura = f1.Id, IdContaContabil = 1, NomeDoDesconto = "ISS", Percentagem = 5m, Valor = 15m });
                    void parcela(int idFatura, string numero, DateTime vencimento, decimal valor) => w.Seed(new ContaAReceber { IdFatura = idFatura, IdCliente = 1, IdEmpresa = empresa.Id, IdMoeda = 1, Origem = "Fatura", Tipo = "Titulo", NumeroParcela = numero, DataEmissao = new DateTime(2024, 3, 10), DataVencimento = vencimento, DataFluxoDeCaixa = vencimento, ValorPrincipal = valor });
                    parcela(f1.Id, "2", new DateTime(2024, 5, 10), 150m);
                    parcela(f1.Id, "1", new DateTime(2024, 4, 10), 150m);
                    parcela(f2.Id, "1", new DateTime(2024, 6, 2), 90m);

                    var reader = new FaturaReader();
                    var consultada = reader.ConsultaFatura(f1.Id);
                    // 100 + 120 + 80 = 300 over f1's items.
                    Assert.Equal(300m, consultada.Itens.Sum(i => i.ValorLiquido));
                    Assert.Equal(15m, Assert.Single(consultada.Descontos).Valor);
                    Assert.Equal(new[] { "1", "2" }, consultada.Duplicatas.Select(d => d.NumeroParcela));
                    Assert.Equal(new[] { "Boleto", "Pix" }, consultada.FormasDeCobranca.OrderBy(f => f));

                    var lista = reader.ListaFaturas(new List<int> { f1.Id, f2.Id });
                    // Sorting by emission date puts f1 (March) first with installments 150 + 150 =
                    // 300, then f2 (May) with 90.
                    Assert.Equal(new[] { 300m, 90m }, lista.OrderBy(f => f.DataDeEmissao).Select(f => f.Duplicatas.Sum(d => d.Valor)));
                    // f2's one Pix item yields exactly one form, with no duplicates.
                    Assert.Equal(new[] { "Pix" }, lista.Single(f => f.Id == f2.Id).FormasDeCobranca);
                    // An id with no invoice returns null rather than throwing.
                    Assert.Null(reader.ConsultaFatura(-1));

                    var arvore = reader.ConsultaMesesDeFaturamento();
                    // 2024 holds March (f1) and May (f2). Month keys are sorted here because the
                    // tree's key order is not asserted.
                    Assert.Equal(new[] { 3, 5 }, arvore.Anos[2024].Meses.Keys.OrderBy(m => m));
                    Assert.Equal(new[] { 11 }, arvore.Anos[2023].Meses.Keys);
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }
    }
}
