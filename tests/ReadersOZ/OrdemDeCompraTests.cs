/*
 * Checks OrdemDeCompraReader on three seeded purchase orders. ConsultaOrdem is checked for the
 * items, their origins, the instalments, the total and the latest approval of one order.
 * ConsultaUltimaOrdem is checked for the most recent order of a company and for null on a company
 * with none. Both reads run inside one work after all seeding.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Domain.entity;
using Xunit;

namespace Tests.ReadersOZ
{
    /// <summary>OrdemDeCompraReader: a purchase order with its items, their origins, its instalments and its last approval.</summary>
    [Collection("Database")]
    public class OrdemDeCompraTests
    {
        private readonly DatabaseFixture fixture;

        public OrdemDeCompraTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ConsultaOrdemEUltimaOrdemDaEmpresa()
        {
            using (var w = new Work(fixture))
            {
                const int empresa = 987501;
                // The order under test and the later one share a company; the third order sits in
                // the next company id with the latest date, so it must not win as the last order.
                var ordem = w.Seed(new OrdemDeCompraEntity { IdEmpresa = empresa, IdMoeda = 1, IdFornecedor = 7, DataDeElaboracao = new DateTime(2024, 3, 1) });
                var ultima = w.Seed(new OrdemDeCompraEntity { IdEmpresa = empresa, IdMoeda = 1, IdFornecedor = 8, DataDeElaboracao = new DateTime(2024, 3, 5) });
                w.Seed(new OrdemDeCompraEntity { IdEmpresa = empresa + 1, IdMoeda = 1, DataDeElaboracao = new DateTime(2024, 3, 9) });
                // Item values are 2×10=20 and 3×5=15, which gives the expected total of 35.
                var adubo = w.Seed(new ItemDeOrdemDeCompraEntity { IdOrdem = ordem.Id, IdItemDeEstoque = 11, Quantidade = 2, PrecoUnitario = 10 });
                var semente = w.Seed(new ItemDeOrdemDeCompraEntity { IdOrdem = ordem.Id, IdItemDeEstoque = 12, Quantidade = 3, PrecoUnitario = 5 });
                w.Seed(new ItemDeOrdemDeCompraEntity { IdOrdem = ultima.Id, IdItemDeEstoque = 13, Quantidade = 1, PrecoUnitario = 99 });
                // Two origins on adubo sum to 1.5+0.5=2; semente has none, so its origin list is
                // expected empty.
                w.Seed(new OrigemDeItemDeOrdemDeCompraEntity { IdItemDeOrdem = adubo.Id, IdItemDeRequisicao = 501, Quantidade = 1.5M });
                w.Seed(new OrigemDeItemDeOrdemDeCompraEntity { IdItemDeOrdem = adubo.Id, IdItemDeRequisicao = 502, Quantidade = 0.5M });
                // Instalment 2 is seeded before instalment 1, yet the expected values are 20 then
                // 15, following instalment number and due date.
                w.Seed(new ParcelaDeOrdemDeCompraEntity { IdOrdemDeCompra = ordem.Id, NumeroParcela = 2, DataVencimento = new DateTime(2024, 5, 1), Valor = 15 });
                w.Seed(new ParcelaDeOrdemDeCompraEntity { IdOrdemDeCompra = ordem.Id, NumeroParcela = 1, DataVencimento = new DateTime(2024, 4, 1), Valor = 20 });
                // There are two approval transactions for the same order. The later one, by "bia"
                // on 3 March at 14:30, is expected. Its Data is asserted as the date alone.
                w.Seed(new TransacaoRealizada { Tela = "ORDENS DE COMPRAS", Transacao = "APROVAÇÃO", IdOrigem = ordem.Id, DataEHora = new DateTime(2024, 3, 2, 9, 0, 0), NomeDoUsuario = "ana" });
                w.Seed(new TransacaoRealizada { Tela = "ORDENS DE COMPRAS", Transacao = "APROVAÇÃO", IdOrigem = ordem.Id, DataEHora = new DateTime(2024, 3, 3, 14, 30, 0), NomeDoUsuario = "bia" });

                var dto = new OrdemDeCompraReader().ConsultaOrdem(ordem.Id);

                Assert.Equal(7, dto.IdFornecedor);
                // With currency id 1 the foreign-currency document is expected to be null.
                Assert.Null(dto.DocumentoEmMoedaEstrangeira);
                Assert.Equal(new[] { adubo.Id, semente.Id }, dto.Itens.Select(i => i.Id));
                Assert.Equal(35M, dto.ValorTotal);
                Assert.Equal(2M, dto.Itens[0].Origens.Sum(o => o.Quantidade));
                Assert.Empty(dto.Itens[1].Origens);
                Assert.Equal(new[] { 20M, 15M }, dto.Parcelas.Select(p => p.Valor));
                Assert.Equal("bia", dto.Aprovacao.NomeDoAprovador);
                Assert.Equal(new DateTime(2024, 3, 3), dto.Aprovacao.Data);

                var ultimaDto = new OrdemDeCompraReader().ConsultaUltimaOrdem(empresa);
                Assert.Equal(ultima.Id, ultimaDto.IdOrdem);
                // The last order has one item of 1×99=99 and no approval transaction, so Aprovacao
                // is null.
                Assert.Equal(99M, ultimaDto.ValorTotal);
                Assert.Null(ultimaDto.Aprovacao);
                // A company id with no orders returns null.
                Assert.Null(new OrdemDeCompraReader().ConsultaUltimaOrdem(987599));
            }
        }
    }
}
