/*
 * Checks two readers against seeded rows. The service receipt reader is checked for a receipt's
 * items, client name and total net of discount, and for listing receipts by id. The reader behind
 * replacing settlements is checked for a supplier's payable accounts and their settlements. Each
 * list is read either for one supplier or for a given set of receipt ids.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Domain.entity;
using Xunit;

namespace Tests.ReadersOZ
{
    /// <summary>Recibos de serviços emitidos e baixas de contas a pagar de um fornecedor.</summary>
    [Collection("Database")]
    public class RecibosEBaixasTests
    {
        private readonly DatabaseFixture fixture;

        public RecibosEBaixasTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void RecibosDeServicosTrazemItensETotalLiquidoDoDesconto()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Empresa Recibos" });
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Cliente Recibos", Ativo = true });
                // Both receipts go to the same company and client and differ only in their
                // discount.
                ReciboDeServicosEntity Recibo(decimal desconto) => w.Seed(new ReciboDeServicosEntity
                    { IdEmpresa = empresa.Id, IdCliente = cliente.Id, DataDeEmissao = new DateTime(2032, 3, 1), DataDeVencimento = new DateTime(2032, 3, 31), ValorDoDesconto = desconto });
                var primeiro = Recibo(10m);
                var segundo = Recibo(0m);
                w.Seed(new ItemDeReciboDeServicosEntity { IdRecibo = primeiro.Id, IdContaCredito = 1, IdUnidadeDeNegocio = 1, Descricao = "Colheita", Valor = 100m });
                w.Seed(new ItemDeReciboDeServicosEntity { IdRecibo = primeiro.Id, IdContaCredito = 1, IdUnidadeDeNegocio = 1, Descricao = "Frete", Valor = 50m });
                w.Seed(new ItemDeReciboDeServicosEntity { IdRecibo = segundo.Id, IdContaCredito = 1, IdUnidadeDeNegocio = 1, Descricao = "Plantio", Valor = 70m });

                var lido = new ReciboDeServicosReader().ConsultaRecibo(primeiro.Id);
                // The items come back in the order they were seeded here.
                Assert.Equal(new[] { "Colheita", "Frete" }, lido.Itens.Select(i => i.Descricao));
                // The items add up to 100 + 50 = 150, and less the 10 discount that gives 140.
                Assert.Equal(140m, lido.ValorTotal);
                Assert.Equal("ZZ Cliente Recibos", lido.NomeDoCliente);
                var lista = new ReciboDeServicosReader().ListaRecibos(new[] { primeiro.Id, segundo.Id });
                // The second receipt has no discount, so its total is its single 70 item; the list
                // is sorted by id before the comparison.
                Assert.Equal(new[] { 140m, 70m }, lista.OrderBy(r => r.Id).Select(r => r.ValorTotal));
                // An id with no receipt gives an empty list.
                Assert.Empty(new ReciboDeServicosReader().ListaRecibos(new[] { -1 }));
            }
        }

        [Fact]
        public void SubstituicaoDeBaixasListaContasEBaixasDoFornecedor()
        {
            using (var w = new Work(fixture))
            {
                // Ids 8 and 9 are passed here, and these are the financial movement ids that the
                // payments below reference.
                w.Pais("MovimentacaoFinanceira", 8, 9, "AnoAgricola", 0, "Empresa", 1);
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Fornecedor Baixas", Ativo = true });
                ContaAPagar Conta(string documento, decimal valor, int dia) => w.Seed(new ContaAPagar { IdFornecedor = fornecedor.Id, IdEmpresa = 1, IdMoeda = 1, Origem = "Manual", Tipo = "Titulo",
                    NumeroDocumento = documento, ValorPrincipal = valor, Valor = valor, DataEmissao = new DateTime(2032, 1, 1), DataVencimento = new DateTime(2032, 5, dia), DataFluxoDeCaixa = new DateTime(2032, 5, dia) });
                // S2 is seeded first and falls due on 20 May; S1 is seeded after it and falls due
                // on 10 May.
                var tarde = Conta("S2", 300m, 20);
                var cedo = Conta("S1", 120m, 10);
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = tarde.Id, IdMovimentacaoFinanceira = 8, ValorPrincipal = 100m, ValorPago = 100m, DataPagamento = new DateTime(2032, 5, 15), FormaPagamento = "Dinheiro" });
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = cedo.Id, IdMovimentacaoFinanceira = 9, ValorPrincipal = 120m, ValorPago = 120m, DataPagamento = new DateTime(2032, 5, 10), FormaPagamento = "Dinheiro" });

                // S1 is listed first although it was seeded later, and it is listed even though
                // its 120 is fully paid.
                Assert.Equal(new[] { "S1", "S2" }, new SubstituicaoDeBaixasReader().ListaContasAPagar(fornecedor.Id).Select(c => c.NumeroDocumento));
                // The settlements are sorted by amount before the check, and each one carries the
                // movement id of its payment.
                var baixas = new SubstituicaoDeBaixasReader().ListaBaixas(fornecedor.Id).OrderBy(b => b.ValorPago).ToList();
                Assert.Equal(new[] { 100m, 120m }, baixas.Select(b => b.ValorPago));
                Assert.Equal(new int?[] { 8, 9 }, baixas.Select(b => b.IdMovimentacaoFinanceira));
            }
        }
    }
}
